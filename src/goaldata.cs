/*
 * A plain value type holding one goal's id, title, second text, reward-kind count and two reward
 * ID/amount pairs, all set at once by the constructor.
 */
using UnityEngine;

public struct goaldata
{
    public int id;
    public string title;
    public string hosoku;
    public int rewardkindnum;
    public int reward1ID;
    public int reward1num;
    public int reward2ID;
    public int reward2num;
    
    public goaldata(int _id, string _title, string _hosoku, int _rewardkindnum, 
        int _reward1ID, int _reward1num, int _reward2ID, int _reward2num)
    {
        id = _id;
        title = _title;
        hosoku = _hosoku;
        rewardkindnum = _rewardkindnum;
        reward1ID = _reward1ID;
        reward1num = _reward1num;
        reward2ID = _reward2ID;
        reward2num = _reward2num;
    }
}
