/*
 * Plain data holder for one ranking entry: ID, name, score, head texture, index, country and
 * texture callback.
 */
using UnityEngine;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.NotifySystem;
using LitJson;

//Holds the data
public class RankingPlayer
{

    public string m_ID;
    public string m_Name;
    public int m_Score;
    public Texture m_Head;
    public int m_Index;
    public string m_Country;

    public Action<Texture> ActionHandleIcon;

    public void DoRankingPlayer()
    {
     
    }

}
