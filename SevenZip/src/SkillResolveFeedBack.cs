/*
 * Extends ServerFeedBackBase with a string list delete_skill_array and an integer trp.
 */
using System.Collections.Generic;

public class SkillResolveFeedBack:ServerFeedBackBase
{
    public List<string> delete_skill_array;

    public int trp;
}
