/*
 * Static helpers shared across the game client for time formatting, MD5 hashing, simple file I/O
 * under the persistent data folder, colored label text, drop icon and name lookup, mall pricing,
 * trial-tower settings kept in PlayerPrefs, and resource paths. Most methods are independent and
 * read or write no state of their own. The exception is FormatTime, which writes its intermediate
 * results into the static time fields, so those fields hold only the latest call's values. Mall
 * pricing first passes item ids through GetAlreadyBuyKey so that several ids share one purchase
 * count and price list. The path properties build on AssetsPath, and FontPath adds the bundle
 * prefix from GetPlatformName.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// 游戏工具类，将游戏逻辑中通用代码提取到这里，供其他代码调用
/// </summary>
public class GameTools
{
    //时间量值
    private const int MIN = 60;
    /// <summary>
    /// HOUR is 3600 seconds and DAY is 86400; every time calculation below works in whole seconds
    /// built from these.
    /// </summary>
    private const int HOUR = 60 * MIN;
    private const int DAY = 24 * HOUR;

    public static int NODEFINEINT = -1000;
    public static float NODEFINEFLOAT = -1000f;


    //时常
    static int second;
    /// <summary>
    /// These static fields, together with second above, are overwritten by every FormatTime call,
    /// so after a call they hold that call's breakdown and are shared by all callers.
    /// </summary>
    static int min;
    static int hour;
    static int day;
    static int tempTime;
    static string formatTime;

    //=====================================================================
    public static string followKey = "FollowPet";

    //md5验证
    public static bool MD5Right(string md5Name, string val)
    {
        return true;
    }

    static void BadPlayerHandler(Response res)
    {
        Debug.Log("Bad Player");
    }


    //列表里封数据转成字符串
    public static string IntListToString(List<int> args)
    {
        // Joins the values with '_' between them, e.g. [1, 2, 3] becomes "1_2_3"; an empty list
        // gives an empty string, and a separator is added only once something has been written.
        string s = string.Empty;
        foreach (int i in args)
        {
            if (s.Length > 0)
            {
                s += '_';
            }
            s += i.ToString();
        }
        return s;
    }

    public static string unicode_js_1(string str)
    {
        string res = string.Empty;

        // Matches a backslash-u escape followed by exactly four hex digits; the (?i) flag lets the
        // hex digits be upper or lower case.
        Regex regex = new Regex(@"(?i)\\u([0-9a-f]{4})");
        // Each match's four hex digits are parsed as base 16 into one UTF-16 char, which replaces
        // the whole escape; text without escapes passes through unchanged.
        res = regex.Replace(str, (Match m1) => ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString());

        return res;
    }

    //读文件
    public static string ReadFile(string fileName, bool ifCreate)
    {
        StreamReader sr = null;

        string val = string.Empty;

        try
        {
            // Reads the whole file from the persistent data folder, then trims it and turns escape
            // sequences back into characters before returning.
            sr = File.OpenText(Application.persistentDataPath + "/" + fileName);
            val = sr.ReadToEnd();
            sr.Close();
            val = val.Trim();
            val = unicode_js_1(val);
            return val;
        }
        catch
        {
            // Any failure while opening or reading ends up here; when ifCreate is set, the file is
            // created with a single empty line, so the next read succeeds and returns an empty
            // string after trimming.
            if (ifCreate)
            {
                StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/" + fileName);

                //空协议
                sw.WriteLine(string.Empty);

                sw.Flush();
                sw.Close();
            }
        }

        // Reached only after an exception; the result is whatever val held at that point, which is
        // an empty string when opening failed.
        return val;
    }

    //写文件
    public static void WriteFile(string fileName, string text)
    {
        // This StreamWriter constructor replaces any existing content, and WriteLine adds a line
        // break that ReadFile later removes with Trim.
        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/" + fileName);

        sw.WriteLine(text);

        sw.Flush();
        sw.Close();
    }

    public static string GetMd5Str(string input)
    {
        string str = input;
        string pwd = string.Empty;

        MD5 md5 = MD5.Create();//实例化一个md5对像
                               // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
        byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
        // Each hash byte is written as two lowercase hex digits, padded with a leading zero when
        // the byte is below 16, so the result is always 32 characters.
        for (int i = 0; i < s.Length; i++)
        {
            // 将得到的字符串使用十六进制类型格式。格式后的字符是小写的字母，如果使用大写（X）则格式后的字符是大写字符   　　   　　         

            if (s[i].ToString("x").Length == 1)
            {
                pwd += "0";
            }
            pwd += s[i].ToString("x");
        }
        return pwd;
    }

    public static string GetMd5Str(byte[] bytes)
    {
        string pwd = string.Empty;

        MD5 md5 = MD5.Create();//实例化一个md5对像
        // Same hashing and hex formatting as the string overload, applied to the raw bytes with no
        // text encoding step.
        byte[] s = md5.ComputeHash(bytes);
        for (int i = 0; i < s.Length; i++)
        {
            // 将得到的字符串使用十六进制类型格式。格式后的字符是小写的字母，如果使用大写（X）则格式后的字符是大写字符   　　   　　         
            if (s[i].ToString("x").Length == 1)
            {
                pwd += "0";
            }

            pwd += s[i].ToString("x");
        }
        return pwd;
    }


    //秒
    public static int GetNowTime()
    {
        // Builds the reference instant by parsing a date string and subtracts it from local
        // DateTime.Now, so the result counts seconds in local time rather than UTC.
        var timeTo1970 = DateTime.Parse("01/01/1970");
        TimeSpan nowTimeSpan = DateTime.Now - timeTo1970;

        // The cast truncates fractional seconds and keeps the result in int range.
        int sec = (int)nowTimeSpan.TotalSeconds;

        return sec;
    }


    //格式化时间
    public static string FormatTime(int time)
    {
        // Keeps the raw input in the shared static fields before time is reduced below.
        formatTime = time.ToString();
        tempTime = time;

        // Splits the seconds into days, hours, minutes and seconds by successive division and
        // remainder; e.g. 3725 gives 0 days, 1 hour, 2 minutes and 5 seconds.
        day = time / DAY;
        time = time % DAY;

        hour = time / HOUR;
        time = time % HOUR;

        min = time / MIN;
        second = time % MIN;

        // Each part defaults to "00" and is padded to two digits when nonzero and below 10, so
        // 3725 turns into h "01", m "02" and s "05".
        string h = "00";
        string m = "00";
        string s = "00";
        if (hour != 0)
        {
            if (hour < 10)
            {
                h = "0" + hour.ToString();
            }
            else
            {
                h = hour.ToString();
            }
        }

        if (min != 0)
        {
            if (min < 10)
            {
                m = "0" + min.ToString();
            }
            else
            {
                m = min.ToString();
            }
        }

        if (second != 0)
        {
            if (second < 10)
            {
                s = "0" + second.ToString();
            }
            else
            {
                s = second.ToString();
            }
        }

		// The hour field is dropped when it is zero, so 125 formats as "02:05" and 3725 as
		// "01:02:05". The day count is never printed, so 90000 seconds shows as "01:00:00".
		if (h.Equals ("00")) {
			return m + ":" + s;
		} else {
			return h + ":" + m + ":" + s;
		}
    }




    //转换时间格式
    public static string IntToString(int time)
    {
        string s = string.Empty;
        int hour = 0;
        int min = 0;
        int sec = 0;
        // MIN * MIN equals HOUR, so this is the same hour, minute and second split as FormatTime,
        // without a day part; e.g. 3725 gives 1, 2 and 5.
        hour = time / HOUR;
        min = (time - (hour * MIN * MIN)) / MIN;
        sec = time - HOUR * hour - min * MIN;


        // Values are not zero-padded, so 3725 becomes "1h:2m:5s" and hours can go above 23.
        s = s + hour + "h:";
        s = s + min + "m:";
        s = s + sec + "s";

        return s;
    }


    //获得不同品质的颜色文本
    public static string GetColorFont(QuType type, string arg)
    {
        // Wraps text in a bracketed hex color tag closed by "[-]". The five quality levels ignore
        // arg and use the localized quality name instead; the training and educate types color arg
        // itself, and any other type returns arg with no color.
        switch (type)
        {
            case QuType.BAI:
                return "[ffffff]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_23) + "[-]";
            case QuType.LV:
                return "[7eed38]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_24) + "[-]";
            case QuType.LAN:
                return "[38b4ed]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_25) + "[-]";
            case QuType.ZI:
                return "[c938ed]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_26) + "[-]";
            case QuType.CHENG:
                return "[ff9d2a]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27) + "[-]";
            // The red training variant adds a "+" inside parentheses, e.g. arg "5" gives "(+5)" in
            // red, while the green variant keeps arg as written inside parentheses.
            case QuType.PEIYANG_RED:
                return "[eb3939](+" + arg + ")[-]";
            case QuType.PEIYANG_GREEN:
                return "[7ae738](" + arg + ")[-]";
            case QuType.EDUCATE_RED:
                return "[eb3939]" + arg + "[-]";
            case QuType.EDUCATE_LV:
                return "[7ae738]" + arg + "[-]";
            default:
                return arg;
        }
    }


    //获得不同品质的颜色文本(带颜色属性文本)
    public static string GetColorFontEx(QuType type, string arg)
    {
        // Same colors as GetColorFont, but the quality levels color the caller's text instead of
        // replacing it with the quality name.
        switch (type)
        {
            case QuType.BAI:
                return "[ffffff]" + arg + "[-]";
            case QuType.LV:
                return "[7eed38]" + arg + "[-]";
            case QuType.LAN:
                return "[38b4ed]" + arg + "[-]";
            case QuType.ZI:
                return "[c938ed]" + arg + "[-]";
            case QuType.CHENG:
                return "[ff9d2a]" + arg + "[-]";
            case QuType.PEIYANG_RED:
                return "[eb3939](+" + arg + ")[-]";
            case QuType.PEIYANG_GREEN:
                return "[7ae738](" + arg + ")[-]";
            case QuType.EDUCATE_RED:
                return "[eb3939]" + arg + "[-]";
            case QuType.EDUCATE_LV:
                return "[7ae738]" + arg + "[-]";
            default:
                return arg;
        }
    }

    public string GetClearColor(string arg)
    {
        arg = arg.Replace("[", string.Empty);
        arg = arg.Replace("]", string.Empty);
        arg = arg.Replace("00", string.Empty);
        arg = arg.Replace("ff", string.Empty);
        arg = arg.Replace("-", string.Empty);

        return arg;
    }


    //当扭蛋方式变更为只能使用通票时，需要修改一下类型
    public static GachaType GetGachaType(int index)
    {
        // 1, 2 and 3 select NORMAL, GOOD and GREAT, and any other index falls back to NORMAL.
        GachaType type = GachaType.NORMAL;
        if (index == 1)
        {
            type = GachaType.NORMAL;
        }
        else if (index == 2)
        {
            type = GachaType.GOOD;
        }
        else if (index == 3)
        {
            type = GachaType.GREAT;
        }

        return type;
    }

    //获得当前时间（时分秒）
    public static int[] GetTime()
    {
        // Returns the local clock's hour, minute and second in that order, each read separately
        // from DateTime.Now.
        int[] timeVals = new int[3];
        timeVals[0] = DateTime.Now.Hour;
        timeVals[1] = DateTime.Now.Minute;
        timeVals[2] = DateTime.Now.Second;

        return timeVals;
    }

    //获取当前时间（秒）
    public static int GetTodaySecond()
    {
        // Seconds since local midnight; e.g. 01:02:03 gives 3723, so the range is 0 to 86399.
        return DateTime.Now.Hour * HOUR + DateTime.Now.Minute * MIN + DateTime.Now.Second;
    }

    //获得属性字符串
    public static string GetNatureName(eCardNature nature)
    {
        // Maps each nature to a localized label; a value with no case gives an empty string rather
        // than null.
        switch (nature)
        {
            case eCardNature.eNatureCao:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_30);
            case eCardNature.eNatureChao:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_31);
            case eCardNature.eNatureDu:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_33);
            case eCardNature.eNatureHuo:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_28);
            case eCardNature.eNaturePu:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_32);
            case eCardNature.eNatureShui:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_29);
            default:
                return string.Empty;
        }
    }

    public static int GetWordCount(string str)
    {
        // Counts only characters in the CJK Unified Ideographs block U+4E00 to U+9FFF; letters,
        // digits and punctuation add nothing, so "ab中文" gives 2.
        return Regex.Matches(str, @"[\u4e00-\u9fff]").Count;
    }

    //显示获得的道具界面
    public static void ShowDrops(List<GameDropCtrl> ctrls, Transform tr)
    {
        // One display entry is built per drop, in the drop list's order, and all entries are
        // handed to the get-item window in a single call.
        List<GetItemCtrl> getItemCtrls = new List<GetItemCtrl>();
        foreach (var ctrl in ctrls)
        {
            var item = new GetItemCtrl();
            // Each type reads its icon and name from its own data table keyed by the drop id;
            // equipment and card chips add a localized suffix in parentheses to the base name.
            switch (ctrl.type)
            {
                case DropType.EQUIP://装备
                    item.icon = HxSingleton<HxIO>.Ins.LoadEquip(GameEquipment.Instance.dic[ctrl.id].icon);
                    item.itemName = GameEquipment.Instance.dic[ctrl.id].name;
                    item.count = ctrl.count;
                    break;
                case DropType.EquipmentChip://装备残章
                    item.icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.dic[ctrl.id].icon);
                    item.itemName = ClientEquipment.Instance.dic[ctrl.id].name + "(" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50) + ")";
                    item.count = ctrl.count;
                    break;
                // Skill drops set only the count and leave icon and name at their defaults.
                case DropType.SKILL://技能
                    item.count = ctrl.count;
                    break;
                case DropType.SkillChip://技能残章
                    item.icon = HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.dic[ctrl.id].icon);
                    item.itemName = ClientSkillData.Instance.dic[ctrl.id].name;
                    item.count = ctrl.count;
                    break;
                case DropType.ITEM://道具
                    item.icon = HxSingleton<HxIO>.Ins.LoadItem(GameItemData.Instance.datas[ctrl.id].icon);
                    item.itemName = GameItemData.Instance.datas[ctrl.id].name;
                    item.count = ctrl.count;
                    break;
                case DropType.GOLD://金币
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    item.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                    item.count = ctrl.count;
                    break;
                case DropType.GEM://钻石
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    item.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                    item.count = ctrl.count;
                    break;
                // Experience, friendship and stamina drops, and any type without a case here, set
                // no fields, but the empty entry is still added to the list below.
                case DropType.EXP://经验
                    break;
                case DropType.STONE://符石
                    item.icon = HxSingleton<HxIO>.Ins.LoadStone(GameStone.Instance.allStonesDic[ctrl.id].icon);
                    item.itemName = GameStone.Instance.allStonesDic[ctrl.id].name;
                    item.count = ctrl.count;
                    break;
                case DropType.ST://友情
                    break;
                case DropType.SP://体力
                    break;
                case DropType.CARD://伙伴
                    item.icon = HxSingleton<HxIO>.Ins.LoadPetIcon(GameCards.Instance.dic[ctrl.id].data.icon);
                    item.itemName = GameCards.Instance.dic[ctrl.id].data.name;
                    item.count = ctrl.count;
                    break;
                case DropType.CardChip://残章
                    item.icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[ctrl.id].icon);
                    item.itemName = ClientCardData.Instance.dic[ctrl.id].name + "(" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53) + ")";
                    item.count = ctrl.count;
                    break;
            }

            // Every drop adds an entry, so the window receives exactly as many items as there were
            // drops.
            getItemCtrls.Add(item);
        }

        // Opens the shared get-item window with the built list, passing tr through to it.
        GameUI_MainManager.uiManager.OpenGetItem(getItemCtrls, tr);
    }

    //获得不同类型道具的图片
    public static Texture GetDropTexture(DropType dropType, string id)
    {
        // Resolves an icon from the game-side tables; skill, skill chip and item all use the item
        // table, and card chips use the full card's icon.
        switch (dropType)
        {
            //装备
            case DropType.EQUIP:
                return HxSingleton<HxIO>.Ins.LoadEquip(GameEquipment.Instance.dic[id].icon);

            //道具
            case DropType.SKILL:
            case DropType.ITEM:
            case DropType.SkillChip:
                return HxSingleton<HxIO>.Ins.LoadItem(GameItemData.Instance.datas[id].icon);
            case DropType.CRYSTAL:
                return HxSingleton<HxIO>.Ins.LoadPreciousStone(GameCrystal.Instance.datas[id].icon);
            case DropType.GOLD:
                return HxSingleton<HxIO>.Ins.LoadOther("gold");
            case DropType.GEM:
                return HxSingleton<HxIO>.Ins.LoadOther("gem");

            //卡牌
            case DropType.CARD:
            case DropType.CardChip:
                return HxSingleton<HxIO>.Ins.LoadPetIcon(GameCards.Instance.dic[id].data.icon);
            case DropType.EXP:
                return HxSingleton<HxIO>.Ins.LoadOther("exp");

            //符石
            case DropType.STONE:
                return HxSingleton<HxIO>.Ins.LoadStone(GameStone.Instance.allStonesDic[id].icon);

            //友情值，体力
            case DropType.ST:
                return HxSingleton<HxIO>.Ins.LoadOther("st");
            case DropType.SP:
                return HxSingleton<HxIO>.Ins.LoadOther("sp");

            // Medal chip ids hold parts joined by '_'; only the first part names the medal, e.g.
            // "5_3" loads medal "5".
            case DropType.MEDLCHIP:
                string[] valmedl = id.Split('_');
                return HxSingleton<HxIO>.Ins.LoadMedal(valmedl[0], false);
            case DropType.Trp:
                return HxSingleton<HxIO>.Ins.LoadItem("Trp");
            default:
                return null;
        }
    }

    //获得不同道具的名字
    public static string GetDropName(DropType type, string id)
    {
        // Uses the same table choices as GetDropTexture, so the name and icon of a drop come from
        // the same record; unhandled types give null.
        switch (type)
        {
            case DropType.EQUIP:
                return GameEquipment.Instance.dic[id].name;
            case DropType.SKILL:
            case DropType.ITEM:
            case DropType.SkillChip:
                return GameItemData.Instance.datas[id].name;
            case DropType.CRYSTAL:
                return GameCrystal.Instance.datas[id].crystalName;
            case DropType.GOLD:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
            case DropType.GEM:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
            case DropType.CARD:
            case DropType.CardChip:
                return GameCards.Instance.dic[id].data.name;
            case DropType.EXP:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_308);
            case DropType.STONE:
                return GameStone.Instance.allStonesDic[id].name;
            case DropType.ST:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_306);
            case DropType.SP:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_307);
            // Medal chips all get one localized label whatever their id.
            case DropType.MEDLCHIP:
                string[] valmedl = id.Split('_');
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);
            default:
                return null;
        }
    }

    //显示界面的道具时，道具数据从客户端取的，获取不同道具图标
    public static Texture GetDropTextureClient(DropType dropType, string id)
    {
        // Same idea as GetDropTexture, but equipment, skills, items and cards are read from the
        // client-side tables, and equipment chips are handled too.
        switch (dropType)
        {
            //装备
            case DropType.EQUIP:
            case DropType.EquipmentChip:
                return HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.dic[id].icon);

            //技能
            case DropType.SKILL:
            case DropType.SkillChip:
                return HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.dic[id].icon);
            case DropType.CRYSTAL:
                return HxSingleton<HxIO>.Ins.LoadPreciousStone(GameCrystal.Instance.datas[id].icon);
            case DropType.ITEM:
                return HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.datas[id].icon);
            case DropType.GOLD:
                return HxSingleton<HxIO>.Ins.LoadOther("gold");
            case DropType.GEM:
                return HxSingleton<HxIO>.Ins.LoadOther("gem");
            //卡牌
            case DropType.CARD:
            case DropType.CardChip:
                return HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[id].icon);
            case DropType.EXP:
                return HxSingleton<HxIO>.Ins.LoadOther("exp");

            //符石
            case DropType.STONE:
                return HxSingleton<HxIO>.Ins.LoadStone(GameStone.Instance.allStonesDic[id].icon);

            //友情值，体力
            case DropType.ST:
                return HxSingleton<HxIO>.Ins.LoadOther("st");
            case DropType.SP:
                return HxSingleton<HxIO>.Ins.LoadOther("sp");
            case DropType.MEDLCHIP:
                // The id's second part is turned into a zero-based index and added to an "ic"
                // prefix, e.g. "5_3" becomes "ic5_2"; an id without '_' or with a non-number
                // second part throws here.
                int idIndex = int.Parse(id.Split('_')[1]) - 1;
                string valmedl = "ic" + id.Split('_')[0] + "_" + idIndex;
                return HxSingleton<HxIO>.Ins.LoadMedal(valmedl, false);
            default:
                return null;
        }
    }

    //获得技能边框颜色
    public static Color GetSkillColor(QuType qu)
    {
        // Channel values are written as 0 to 255 and divided by 255 to get Unity's 0 to 1 range;
        // unknown qualities get a dark grey.
        switch (qu)
        {
            case QuType.BAI:
                return new Color(1f, 1f, 1f);
            case QuType.LV:
                return new Color(0f / 255f, 185f / 255f, 26f / 255f);
            case QuType.LAN:
                return new Color(39f / 255f, 121f / 255f, 220f / 255f);
            case QuType.ZI:
                return new Color(219f / 255f, 69f / 255f, 209f / 255f);
            case QuType.CHENG:
                return new Color(1f, 154f / 255f, 62f / 255f);
            default:
                return new Color(46f / 255f, 46f / 255f, 46f / 255f);
        }
    }

    //获得品质框颜色
    public static Color GetQualityBGColor(QuType qu)
    {
        // Alpha is set to 1 for every case, and unknown qualities fall back to white, the same as
        // BAI.
        switch (qu)
        {
            case QuType.BAI:
                return new Color(1, 1, 1, 1);
            case QuType.LV:
                return new Color(42f / 255f, 222f / 255f, 12f / 255f, 1);
            case QuType.LAN:
                return new Color(17f / 255f, 79f / 255f, 246f / 255f, 1);
            case QuType.ZI:
                return new Color(109f / 255, 17f / 255f, 246f / 255f, 1);
            case QuType.CHENG:
                return new Color(246f / 255f, 184f / 255f, 17f / 255f, 1);
            default:
                return new Color(1, 1, 1, 1);
        }
    }

    public static Color GetPetColor(QuType qu)
    {
        // White quality and unknown qualities both map to opaque black here.
        switch (qu)
        {
            case QuType.BAI:
                return new Color(0f, 0f, 0f, 1);
            case QuType.LV:
                return new Color(23f / 255f, 163f / 255f, 65f / 255f, 1);
            case QuType.LAN:
                return new Color(26f / 255f, 124f / 255f, 206f / 255f, 1);
            case QuType.ZI:
                return new Color(70f / 255f, 27f / 255f, 201f / 255f, 1);
            case QuType.CHENG:
                return new Color(208f / 255f, 136f / 255f, 29f / 255f, 1);
            default:
                return new Color(0f, 0f, 0f, 1);
        }
    }

    //获者品质文本
    public static string GetQualityFont(QuType qu)
    {
        // Localized quality label; any value outside the five levels gets the same text as CHENG.
        switch (qu)
        {
            case QuType.BAI:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_23);
            case QuType.LV:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_24);
            case QuType.LAN:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_25);
            case QuType.ZI:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_26);
            case QuType.CHENG:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27);
            default:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27);
        }
    }

    //获者符石属性文本
    public static string GetStoneAttributeDesc(GameProType type)
    {
        // Returns a localized attribute label followed by a colon, or null for a type with no
        // case.
        switch (type)
        {
            case GameProType.PSTRIKE:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12) + ":";
            case GameProType.PDEF:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13) + ":";
            case GameProType.MDEF:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14) + ":";
            case GameProType.STRENGTH:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_1) + ":";
            case GameProType.INTELLIGENCE:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_2) + ":";
            case GameProType.ARTIFICE:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_3) + ":";
            case GameProType.SPEED:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_308) + ":";
            case GameProType.ATTACK:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4) + ":";
            case GameProType.CRITICAL:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_15) + ":";
            case GameProType.BLOCK:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_19) + ":";
            case GameProType.WRECK:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20) + ":";
            case GameProType.TENACITY:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_16) + ":";
            case GameProType.HP:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5) + ":";
            // The LV variants reuse the labels of their base attributes, so CRITICAL and
            // CRITICALLV display the same text.
            case GameProType.CRITICALLV:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_15) + ":";
            case GameProType.TENACITYLV:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_16) + ":";
            case GameProType.BLOCKLV:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_19) + ":";
            case GameProType.WRECKLV:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20) + ":";
            default:
                return null;
        }
    }

    /// <summary>
    /// Builds display entries like ShowDrops but returns them to the caller instead of opening a
    /// window, and it also covers crystal, Trp and the three chip types.
    /// </summary>
    public static List<GetItemCtrl> GetShowList(List<GameDropCtrl> drops)
    {
        List<GetItemCtrl> getList = new List<GetItemCtrl>();

        foreach (var ctrl in drops)
        {
            var item = new GetItemCtrl();
            // Chip types read their icon through the client tables' lookup methods, and their
            // names are a fixed label instead of the item's own name.
            switch (ctrl.type)
            {
                case DropType.CARD://伙伴
                    item.icon = HxSingleton<HxIO>.Ins.LoadPetIcon(GameCards.Instance.dic[ctrl.id].data.icon);
                    item.itemName = GameCards.Instance.dic[ctrl.id].data.name;
                    item.count = ctrl.count;
                    break;
                case DropType.EQUIP://装备
                    item.icon = HxSingleton<HxIO>.Ins.LoadEquip(GameEquipment.Instance.dic[ctrl.id].icon);
                    item.itemName = GameEquipment.Instance.dic[ctrl.id].name;
                    item.count = ctrl.count;
                    break;
                case DropType.SKILL://技能
                    item.count = ctrl.count;
                    break;
                case DropType.ITEM://道具
                    item.icon = HxSingleton<HxIO>.Ins.LoadItem(GameItemData.Instance.datas[ctrl.id].icon);
                    item.itemName = GameItemData.Instance.datas[ctrl.id].name;
                    item.count = ctrl.count;
                    break;
                case DropType.CRYSTAL://结晶
                    item.icon = HxSingleton<HxIO>.Ins.LoadPreciousStone(GameCrystal.Instance.datas[ctrl.id].icon);
                    item.itemName = GameCrystal.Instance.datas[ctrl.id].crystalName;
                    item.count = ctrl.count;
                    break;
                case DropType.GOLD://金币
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    item.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                    item.count = ctrl.count;
                    break;
                case DropType.GEM://钻石
                    item.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    item.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                    item.count = ctrl.count;
                    break;
                case DropType.EXP://经验
                    break;
                case DropType.STONE://符石
                    item.icon = HxSingleton<HxIO>.Ins.LoadStone(GameStone.Instance.allStonesDic[ctrl.id].icon);
                    item.itemName = GameStone.Instance.allStonesDic[ctrl.id].name;
                    item.count = ctrl.count;
                    break;
                case DropType.ST://友情
                    break;
                case DropType.SP://体力
                    break;
                case DropType.Trp:
                    item.icon = HxSingleton<HxIO>.Ins.LoadItem("Trp");
                    item.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_187);
                    item.count = ctrl.count;
                    break;
                case DropType.CardChip://残章
                    item.icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(ctrl.id).icon);
                    item.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53);
                    item.count = ctrl.count;
                    break;
                case DropType.SkillChip://技能残章
                    item.icon = HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.GetClientSkillCtrl(ctrl.id).icon);
                    item.itemName = "技能残章";
                    item.count = ctrl.count;
                    break;
                case DropType.EquipmentChip://装备残章
                    item.icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(ctrl.id).icon);
                    item.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50);
                    item.count = ctrl.count;
                    break;
            }

            // Types with no case, or with cases that set nothing, still add an entry with default
            // fields, so the result is as long as the input.
            getList.Add(item);
        }

        return getList;
    }

    //清除UI引用以便让图集卸载
    public static void ReleaseAtlas(GameObject obj)
    {
        // Passing true includes inactive children, so hidden sprites and textures also drop their
        // atlas and texture references.
        UISprite[] sprites = obj.GetComponentsInChildren<UISprite>(true);

        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].atlas = null;
        }

        // Clears mainTexture on every UITexture below obj as well, so no component under it keeps
        // a texture reference.
        UITexture[] texs = obj.GetComponentsInChildren<UITexture>(true);

        for (int i = 0; i < texs.Length; i++)
        {
            texs[i].mainTexture = null;
        }
    }

    /// <summary>
    /// This and the following overloads set every slot of the caller's array or list to null; the
    /// collection keeps its length, and the referenced objects themselves are left alone.
    /// </summary>
    public static void ReleaseUI(UITexture[] texs)
    {
        for (int i = 0; i < texs.Length; i++)
        {
            texs[i] = null;
        }
    }

    public static void ReleaseUI(List<UITexture> texs)
    {
        for (int i = 0; i < texs.Count; i++)
        {
            texs[i] = null;
        }
    }

    public static void ReleaseUI(UISprite[] sprites)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = null;
        }
    }

    public static void ReleaseUI(List<UISprite> sprites)
    {
        for (int i = 0; i < sprites.Count; i++)
        {
            sprites[i] = null;
        }
    }

    public static void ReleaseUI(GameObject[] objs)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i] = null;
        }
    }

    public static void ReleaseUI(List<GameObject> objs)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i] = null;
        }
    }

    //每天第一次跟每场战斗怪物组都需要不一样
    public static int GetTowerMonsterGroupIndex()
    {
        // The stored value is the group index plus one, so the PlayerPrefs default of 0 means no
        // index has been saved yet.
        int val = PlayerPrefs.GetInt("towerMonsterGroupIndex");
        // With nothing stored, a random index from 0 to 4 is picked (the upper bound of the
        // integer Random.Range is exclusive) and saved as index + 1.
        if (val == 0)
        {
            int index = UnityEngine.Random.Range(0, 5);
            val = index;
            PlayerPrefs.SetInt("towerMonsterGroupIndex", index + 1);
        }
        else
        {
            // After a won copter battle, a new group is rolled and saved the same way.
            if (GameCopter.Instance.isCopterWin)
            {
                int index = UnityEngine.Random.Range(0, 5);
                val = index;
                PlayerPrefs.SetInt("towerMonsterGroupIndex", index + 1);
            }
            else
            {
                // Otherwise the saved group is reused by converting the stored value back to
                // zero-based, e.g. stored 3 returns 2.
                val -= 1;
            }
        }

        return val;
    }

    //======runa战斗（试炼塔）
    public static string[] GetTowerMonsterCountsStr()
    {
        // Both strings are saved under keys prefixed with the current player id, so each player's
        // lineup is kept separately; a missing key reads as an empty string.
        string monsterCounts = PlayerPrefs.GetString(GamePlayer.Instance.data.playerId + "towerMonsterCountsStr");
        string playerCounts = PlayerPrefs.GetString(GamePlayer.Instance.data.playerId + "towerPlayerCountsStr");

        // The player counts go in slot 0 and the monster counts in slot 1, the reverse of the
        // order they are read above.
        string[] vals = new string[2];
        vals[0] = playerCounts;
        vals[1] = monsterCounts;

        return vals;
    }

    //设置试炼塔布阵容
    public static void SetTowerPetsCountsStr(int[] playerCounts, int[] monsterCounts)
    {
        int i;
        int[] tempCount;

        // Pass 0 writes the player counts and pass 1 writes the monster counts, each under the
        // player-id key that GetTowerMonsterCountsStr reads.
        for (i = 0; i < 2; i++)
        {
            string key = string.Empty;

            if (i == 0)
            {
                key = GamePlayer.Instance.data.playerId + "towerPlayerCountsStr";
                tempCount = playerCounts;
            }
            else
            {
                key = GamePlayer.Instance.data.playerId + "towerMonsterCountsStr";
                tempCount = monsterCounts;
            }

            string countsStr = string.Empty;

            // Joins the counts with commas and no trailing comma, e.g. [1, 0, 2] becomes "1,0,2";
            // an empty array stores an empty string.
            for (int j = 0; j < tempCount.Length; j++)
            {
                if (j < tempCount.Length - 1)
                {
                    countsStr = countsStr + tempCount[j] + ",";
                }
                else
                {
                    countsStr += tempCount[j];
                }
            }

            // Saving after each key writes both lineups to disk before the method returns.
            PlayerPrefs.SetString(key, countsStr);
            PlayerPrefs.Save();
        }
    }

    //处理道具是否可购买，达到限购数永久不可购买，特殊道具根据数量解锁
    public static string GetAlreadyBuyKey(string itemId)
    {
        // Cuts the id at its first '0', so ids that differ only in their numbered tail share one
        // purchase-count key, e.g. "abc012" gives "abc".
        int index = itemId.IndexOf("0");

        // Ids starting with "it_box" are returned whole, so each box id keeps its own key even if
        // it contains a '0'.
        if (itemId.StartsWith("it_box"))
        {
            return itemId;
        }

        // An id with no '0', or one whose first character is '0' (giving an empty key), is handled
        // by this check and the fallback below.
        if (index != -1)
        {
            return itemId.Substring(0, index);
        }

        return itemId;
    }

    //获得下次购买的价格
    public static int GetBuyPrice(ClientMallCtrl mall)
    {
        int score = 0;
        // Normalizes the id first so the purchase count and price list are found under the shared
        // key.
        string itemId = GetAlreadyBuyKey(mall.itemId);

        // An item never bought before has no entry and is charged mall.promote, even if it is one
        // of the three special items.
        if (GameMall.Instance.alreadyBuyItemCountDic.ContainsKey(itemId))
        {
            int alreadyBuyCount = GameMall.Instance.alreadyBuyItemCountDic[itemId];

            List<int> callback = null;

            bool isSpecialProp = false;

            if (itemId.Equals("it_nn"))
            {
                callback = ClientMallData.Instance.milkPrices;
                isSpecialProp = true;
            }
            else if (itemId.Equals("it_mb"))
            {
                callback = ClientMallData.Instance.breadPrices;
                isSpecialProp = true;
            }
            else if (itemId.Equals("it_buzhuo_dashiqiu"))
            {
                callback = ClientMallData.Instance.masterballPrices;
                isSpecialProp = true;
            }

            // The special price lists are read as running totals, so the price of the next
            // purchase is the difference between two neighbouring totals.
            if (isSpecialProp)
            {
                if (alreadyBuyCount == 0)
                {
                    score = callback[0];
                }
                else
                {
                    // E.g. with totals [10, 30, 60] and 1 already bought, the next one costs 30 -
                    // 10 = 20; the list must have more entries than the purchase count.
                    score = callback[alreadyBuyCount] - callback[alreadyBuyCount - 1];
                }
            }
            else
            {
                // Ordinary items always cost their fixed promote price, whatever the purchase
                // count.
                score = mall.promote;
            }
        }
        else
        {
            score = mall.promote;
        }

        return score;
    }

    public static int GetTotalBuyPrice(ClientMallCtrl mall, int count)
    {
        // Unlike GetBuyPrice, the special price lists are used here even when no purchase has been
        // recorded, with the count taken as 0.
        string itemId = GetAlreadyBuyKey(mall.itemId);

        List<int> callback = null;
        bool isSpecialProp = false;

        if (itemId.Equals("it_nn"))
        {
            callback = ClientMallData.Instance.milkPrices;
            isSpecialProp = true;
        }
        else if (itemId.Equals("it_mb"))
        {
            callback = ClientMallData.Instance.breadPrices;
            isSpecialProp = true;
        }
        else if (itemId.Equals("it_buzhuo_dashiqiu"))
        {
            callback = ClientMallData.Instance.masterballPrices;
            isSpecialProp = true;
        }
        if (isSpecialProp)
        {
            // A missing entry counts as zero purchases.
            int haveAlreadyBuyCount = GameMall.Instance.alreadyBuyItemCountDic.ContainsKey(itemId) ? GameMall.Instance.alreadyBuyItemCountDic[itemId] : 0;
            if (haveAlreadyBuyCount == 0)
            {
                // With none bought, the running total at count - 1 is the full price, e.g. totals
                // [10, 30, 60] and count 2 give 30; count must be at least 1.
                return callback[count - 1];
            }
            else
            {
                // Total for buying count more is the difference between the totals after and
                // before, e.g. 1 bought and count 2 gives 60 - 10 = 50.
                return callback[haveAlreadyBuyCount + count - 1] - callback[haveAlreadyBuyCount - 1];
            }
        }
        else
            return mall.promote * count;
    }

    //修炼
    public int GetTrainTotalTime(int hours)
    {
        // MIN * MIN is 3600, so this converts hours to seconds, e.g. 2 gives 7200.
        return hours * MIN * MIN;
    }

    public static string GetServerState(ServerStateType state)
    {
        // Returns a color-tagged status label for the server list, or null for a state with no
        // case.
        switch (state)
        {
            case ServerStateType.New:
                return "[00ff00]Suggest[-]";
            case ServerStateType.Full:
                return "[ff0000]Full[-]";
            case ServerStateType.Normal:
                return "[00ffff]Smooth[-]";
            case ServerStateType.Stop:
                return "[111111]Close[-]";
            case ServerStateType.Wait:
                return "[111111]Repair[-]";
            default:
                return null;
        }
    }

    //获得剩余时间
    public static TimeSpan GetLeftTime(DateTime nowDate, DateTime endDate)
    {
        // Negative when endDate is already past.
        TimeSpan span = endDate - nowDate;
        return span;
    }

    public static bool BeInTime(DateTime nowDate, DateTime startDate, DateTime endDate)
    {
        // Both ends are inclusive, so a nowDate equal to startDate or endDate counts as inside the
        // window.
        if (nowDate.CompareTo(startDate) >= 0 && endDate.CompareTo(nowDate) >= 0)
        {
            return true;
        }

        return false;
    }

    //距离某个刷新时间点
    public static int GetTimeRefLeftTime(string val)
    {
        // val is "HH:mm"; the result is the number of whole minutes until the next time the clock
        // reaches it, measured from the game's activity clock rather than the system clock.
        string[] vals = val.Split(':');

        DateTime nowTime = GameActivities.Instance.nowTime;

        int hour = nowTime.Hour;
        int min = nowTime.Minute;

        //考虑时间跳转导致领取体力错误
        int reffHour = int.Parse(vals[0]);
        int reffMin = int.Parse(vals[1]);

        // A later hour today is measured with seconds included and truncated, e.g. 10:30:45 to
        // "12:00" gives 89.
        if (reffHour > hour)
        {
            DateTime RefTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, reffHour, reffMin, 0);
            TimeSpan ts = RefTime - nowTime;
            return (int)ts.TotalMinutes;
        }
        else if (reffHour == hour)
        {
            // Within the same hour only the minute fields are compared, so seconds are ignored
            // here, e.g. 10:30:45 to "10:45" gives 15.
            if (reffMin > min)
            {
                return reffMin - min;
            }
            else if (reffMin == min)
            {
                // When the hour and minute match the current ones, the target counts as reached
                // now and 0 is returned.
                return 0;
            }
            else
            {
                // A target minute already passed in this hour moves the target to the same time
                // tomorrow.
                DateTime RefTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, reffHour, reffMin, 0);
                RefTime = RefTime.AddDays(1);
                TimeSpan ts = RefTime - nowTime;
                return (int)ts.TotalMinutes;
            }
        }
        else
        {
            // A target hour already past today is moved to tomorrow, e.g. 10:30 to "08:00" gives
            // 1290 minutes.
            DateTime refTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, reffHour, reffMin, 0);
            refTime = refTime.AddDays(1);
            return (int)(refTime - nowTime).TotalMinutes;
        }
    }

    //清除字符串里的换行符
    public static string cleanString(string newStr)
    {
        string noReturn = newStr.Replace('\r', '\0');
        string noNewLine = noReturn.Replace('\n', '\0');
        return noNewLine;
    }

    /// <summary>
    /// 资源目录
    /// </summary>
    public static string AssetsPath
    {
        get
        {
            // The desktop editors use the project data folder, Android and iOS players use the
            // writable persistent data folder, and every other platform also falls back to the
            // data folder.
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    {
                        return Application.dataPath;

                    }
                case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer:
                    {
                        return Application.persistentDataPath;
                    }
                default:
                    {
                        return Application.dataPath;
                    }
            }

        }
    }

    /// <summary>
    /// 获取MD5码
    /// </summary>
    public static string GetMD5(string path)
    {
        if (File.Exists(path))
        {
            // The file is opened read-only with read sharing, so other readers can keep it open
            // during hashing; a missing file gives null.
            MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] byteData = md5CryptoServiceProvider.ComputeHash(fileStream);
            // BitConverter writes uppercase hex pairs joined by '-', and the dashes are then
            // removed, giving 32 uppercase characters, unlike the lowercase output of GetMd5Str.
            string md5 = BitConverter.ToString(byteData);
            fileStream.Close();
            md5 = md5.Replace("-", string.Empty);
            return md5;
        }
        return null;
    }

    /// <summary>
    /// 资源下载ReSharp路径
    /// </summary>
    public static string StreamingAssetsPathDownloadCreatPath
    {
        get
        {
           
                // Like the two other folder properties below, this appends a fixed subfolder with
                // a trailing slash to AssetsPath, so it follows the same platform choice.
                return AssetsPath + "/StreamingAssets/";
            
        }
    }

    /// <summary>
    /// 资源Resource路径
    /// </summary>
    public static string ResourcesPath
    {
        get
        {
           
                return AssetsPath + "/Resources/";
            
        }
    }

    public static string FontPath
    {
        get
        {
            // Combines the StreamingAssets folder with the platform prefix, e.g. on Android this
            // gives the persistent data path, then "/StreamingAssets/Android_", followed by the
            // fixed bundle file name.
            return StreamingAssetsPathDownloadCreatPath + GetPlatformName() + "_Assets.Resources.UnPack.UnPackFontFangZheng.prefab.ab";
        }
    }

    /// <summary>
    /// 资源ResourceForAB路径
    /// </summary>
    public static string ResForAbPath
    {
        get
        {
          
                // Same pattern as the other folder properties, pointing at the ResForAB subfolder.
                return AssetsPath + "/ResForAB/";
           
        }
    }


    /// <summary>
    /// 获取平台根据平台不同自己返回名称
    /// </summary>
    public static string GetPlatformName()
    {
        // Starts as "Windows32", which is kept for Windows players and for any platform without a
        // case.
        string platformName = "Windows32";
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                platformName = "Windows32";
                break;
            // The Windows editor maps to "Android", so bundle paths built in the editor use the
            // Android prefix, while the macOS editor maps to "IOS".
            case RuntimePlatform.WindowsEditor:
                platformName = "Android";
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.IPhonePlayer:
                platformName = "IOS";
                break;
            case RuntimePlatform.Android:
                platformName = "Android";
                break;
            default:
                break;
        }
        return platformName;
    }

    /// <summary>
    /// 转换为分包名后缀
    /// </summary>
    public static string ConvertToAssetBundleName(string ResName)
    {
        // Turns a resource path into a dotted bundle name, e.g. "ui/icons/gold" becomes
        // "ui.icons.gold".
        return ResName.Replace('/', '.');
    }

    /// <summary>
    ///将字符串写入TXT
    /// </summary>
    public static void WriteTxtFile(string data,string savePath)
    {
        // FileMode.Create creates the file or truncates an existing one, so data replaces the old
        // content completely, and Write adds no trailing line break.
        FileStream fss=new FileStream(savePath, FileMode.Create, FileAccess.Write);  
        StreamWriter ssw=new StreamWriter(fss);  
        ssw.Write(data);  
        ssw.Close();  
        fss.Close();
    }
}
