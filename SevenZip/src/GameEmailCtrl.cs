/*
 * Turns a server email record into display data. It looks up the client template by type to get
 * the title and the subject format. It fills the format with the record's parameters, treating
 * types 7, 8 and 0 specially. It formats the creation time for display and sets expiry seven days
 * after creation. JudgeIsPastDue compares that expiry with the local clock.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameEmailCtrl
{ 
    public string emailId;

    public string type;

    public string titleText;
    /// <summary>
    /// 邮件内容
    /// </summary>
    public string contentText;
    /// <summary>
    /// 创建时间
    /// </summary>
    public string creatTime;
    /// <summary>
    /// 邮件状态
    /// </summary>
    public int state;
    /// <summary>
    /// 关于的奖励
    /// </summary>
    public string dropId;
    /// <summary>
    /// 过期时间
    /// </summary>
    public DateTime pastDueTime;


    /// <summary>
    /// Indexed by month minus 1 and day minus 1 to build the displayed creation time.
    /// </summary>
    private string[] enMonthStr = new string[] { "Jan.", "Feb.", "Mar.", "Apr.", "May.", "Jun.", "Jul.", "Aug.", "Sept.", "Oct.", "Nov.", "Dec." };
    private string[] enDayStr = new string[] { "1st", "2nd", "3rd", "4th", "5th", "6th", "7th", "8th", "9th", "10th", "11th", "12th", "13th", "14th", "15th", "16th", "17th", "18th", "19th", "20th", "21st", "22nd", "23rd", "24th", "25th", "26th", "27th", "28th", "29th", "30th", "31st" };
	public void Init(ServerEmailInfoCtrl ctrl)
    {
        this.emailId = ctrl.emailId;
        this.type = ctrl.type.ToString();

        ClientEmailCtrl clientCtrl = ClientEmailData.Instance.GetEmailData(this.type);
        string subject = string.Empty;
        if (clientCtrl != null)
        {
            this.titleText = clientCtrl.emailName;
            // Each '#' and '$' in the template becomes a marked format placeholder: "#0$" turns
            // into "[EE3B3B]{0}[-]", which string.Format then fills.
            subject = clientCtrl.emailSubject.Replace("#", "[EE3B3B]{");
            subject = subject.Replace("$", "}[-]");
        }

        // When no template is found, subject stays empty and string.Format yields an empty content
        // for these branches.
        if (ctrl.type == 7)
        {
           
            // The second parameter has the form key_value; the key is replaced by the medal name.
            // For parameters {a, "k_5", c} this yields {a, name of k, "5", c}, with c appended at
            // the end before para[2] is overwritten.
            List<string> para = new List<string>(ctrl.parameter);
            para.Add(para[2]);
            string[] tmpString = para[1].Split('_');
            para[1] = ClientMedalData.Instance.medalDatas[tmpString[0]].name;
            para[2] = tmpString[1];
            this.contentText = string.Format(subject, para.ToArray());
        }
        else if (ctrl.type == 8)
        {
            // Same split as type 7, but the value is appended last: {a, "k_5", c} becomes {a, name
            // of k, c, "5"}.
            List<string> para = new List<string>(ctrl.parameter);
            string[] tmpString = para[1].Split('_');
            para[1] = ClientMedalData.Instance.medalDatas[tmpString[0]].name;
            para.Add(tmpString[1]);
            this.contentText = string.Format(subject, para.ToArray());
        }
        else if (ctrl.type == 0)
        {
            // Type 0 skips the template: title and content are taken as-is from the first two
            // parameters.
            titleText = ctrl.parameter[0];
            this.contentText = ctrl.parameter[1];
        }
        else
        {
            this.contentText = string.Format(subject, ctrl.parameter);
        }

        DateTime creatTIme = PELTERIA_Helper.JavaTimeConvertDateTime(long.Parse(ctrl.createTimestamp));
        pastDueTime = creatTIme.AddDays(7);
        // For example, day 22 of month 9 at 14:05 is shown as "Sept." + " " + "22nd" + two spaces
        // + "14:05".
        this.creatTime = enMonthStr[creatTIme.Month - 1] + " " + enDayStr[creatTIme.Day - 1] + "  " + string.Format("{0:HH:mm}", creatTIme);
 
        // Every email starts in state 0, whatever the server record holds.
        this.state = 0;
        this.dropId = ctrl.dropId;
    }

    public bool JudgeIsPastDue()
    {
        // Only a current local time strictly after pastDueTime makes CompareTo return 1; an equal
        // time still counts as not expired.
        if (System.DateTime.Now.CompareTo(pastDueTime) == 1)
        {
            return true;
        }
        return false;
    }
}
