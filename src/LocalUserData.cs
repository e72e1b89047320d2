/*
 * Stores per-user local state: talk lists, ad timestamps keyed by string, a daily tip value and
 * the ids already marked as newly unlocked. isNewLock and addNewLock share the l_newunlocks list,
 * which is created on first add. addNewLock then calls Utility.saveLocalUserData.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public class LocalUserData
{
    private string l_uid;
    public string uid {
        get{ return l_uid; } set{ l_uid = value;}
    }
    private List<string> l_talkDataBefore;
    public List<string> talkDataBefore
    {
        get { return l_talkDataBefore; }
        set { l_talkDataBefore = value; }
    }
    private List<string> l_talkDataAfter;
    public List<string> talkDataAfter
    {
        get { return l_talkDataAfter; }
        set { l_talkDataAfter = value; }
    }

    private Dictionary<string, DateTime> l_ads;
    public Dictionary<string, DateTime> ads
    {
        get { return l_ads; }
        set { l_ads = value; }
    }
    private double l_lastdailytip;
    public double lastdailytip
    {
        get { return l_lastdailytip; }
        set { l_lastdailytip = value;}
    }
    List<string> l_newunlocks;
    public List<string> newunlocks
    {
        get { return l_newunlocks; }
        set { l_newunlocks = value; }
    }
    /// <summary>
    /// Returns true while id has not been recorded, including when the list was never created.
    /// After addNewLock(id) it returns false.
    /// </summary>
    public bool isNewLock(string id)
    {
        if (this.l_newunlocks == null)
            return true;
        if (!this.l_newunlocks.Contains(id))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Creates the list on first use and skips duplicates, but calls Utility.saveLocalUserData
    /// every time, even when id was already present.
    /// </summary>
    public void addNewLock(string id)
    {
        if (this.l_newunlocks == null)
            l_newunlocks = new List<string>();
        if (!this.l_newunlocks.Contains(id))
        {
            this.l_newunlocks.Add(id);
        }
        Utility.saveLocalUserData();
    }
}
