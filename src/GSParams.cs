/*
 * Holds static state shared across the program: the current user's data and record, plus two
 * record lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class GSParams
{
    /// <summary>
    /// Stays null until assigned, unlike the other fields, which start as empty objects.
    /// </summary>
    public static UserData currentUserData;
    public static List<RecordEntity> globalRecordList = new List<RecordEntity>();
    public static List<RecordEntity> aroundRecordList = new List<RecordEntity>();
    public static RecordEntity currentUserRecord = new RecordEntity();
}
