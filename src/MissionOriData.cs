/*
 * Defines one row of a mission table and the generic table that loads such rows from a CSV. The
 * MissionTable constructor reads each row from CsvTable.Read and has a fresh TOri parse it with
 * Read. It then stores the row by ID, together with a new, unfinished TReal record, and appends
 * the ID to a list in load order. Read maps fixed column positions to fields, so every table
 * loaded this way needs this column layout.
 */
using System;
using System.Collections.Generic;

// 任务的内容种类，一个任务可以有几种
public enum MissionType
{
    ArrivePos,
    KillTarget,
    KillAllPeople,
    SmallGame,
}

// 额外挑战：这一次任务的数据（MissionSpecialData）要达到的数
public enum SpecialMission
{
    None,
    WinGoldNumber,
    FinishRound,
    MaxComboNum,
}

/// <summary>
/// 主线和支线任务表里的一行，两张表的列一样。物品 ID 为 -1 表示那一格没有奖励。
/// </summary>
public class MissionOriData
{
    public int ID;
    public List<MissionType> missionTypes = new List<MissionType>();
    public MiniGameType miniGame;   // 小游戏任务要玩的小游戏

    // 第一次完成的奖励
    public int reward_ID1, reward_num1, reward_ID2, reward_num2, reward_ID3, reward_num3;
    // 完成过以后再玩的奖励
    public int replay_ID1, replay_num1, replay_ID2, replay_num2;

    // 额外挑战和它的奖励
    public SpecialMission specialMission01, specialMission02;
    public int special_01_para, special_02_para;
    public int special_ID1, special_num1, special_ID2, special_num2;

    // 列：ID,missionTypes(用;分开),miniGame(小游戏任务才有),三个奖励,两个重玩奖励,挑战1(种类,参数,奖励),挑战2
    public void Read(string[] row)
    {
        // 第 3 列起除了挑战的种类都是数
        int[] n = new int[row.Length];
        // Numeric columns start at index 3, and TryParse leaves 0 in any blank or non-numeric
        // cell. The row needs at least 21 cells, or reading index 20 throws.
        for (int i = 3; i < row.Length; i++)
        {
            int.TryParse(row[i], out n[i]);
        }
        // The ID, type and challenge-kind columns use Parse, so a malformed or blank value throws
        // and stops the whole table load.
        ID = int.Parse(row[0]);
        foreach (string type in row[1].Split(';'))
        {
            missionTypes.Add((MissionType)Enum.Parse(typeof(MissionType), type));
        }
        // A blank minigame cell leaves miniGame at its default value.
        if (row[2].Length > 0)
        {
            miniGame = (MiniGameType)Enum.Parse(typeof(MiniGameType), row[2]);
        }
        reward_ID1 = n[3]; reward_num1 = n[4]; reward_ID2 = n[5]; reward_num2 = n[6]; reward_ID3 = n[7]; reward_num3 = n[8];
        replay_ID1 = n[9]; replay_num1 = n[10]; replay_ID2 = n[11]; replay_num2 = n[12];
        specialMission01 = (SpecialMission)Enum.Parse(typeof(SpecialMission), row[13]);
        special_01_para = n[14]; special_ID1 = n[15]; special_num1 = n[16];
        specialMission02 = (SpecialMission)Enum.Parse(typeof(SpecialMission), row[17]);
        special_02_para = n[18]; special_ID2 = n[19]; special_num2 = n[20];
    }
}

// 任务的完成情况
public class MissionRealData
{
    public bool hasFinished;
    public bool hasFinishedSpecial1;
    public bool hasFinishedSpecial2;
}

/// <summary>
/// 一张任务表（ID 从 0 起按顺序）和它的完成情况，完成情况在内存里。主线和支线各用一张。
/// </summary>
public class MissionTable<TOri, TReal> where TOri : MissionOriData, new() where TReal : MissionRealData, new()
{
    public Dictionary<int, TOri> oriDatas = new Dictionary<int, TOri>();
    public List<int> kindIDs = new List<int>();
    public Dictionary<int, TReal> realDatas = new Dictionary<int, TReal>();

    public MissionTable(string path)
    {
        foreach (string[] row in CsvTable.Read(path))
        {
            TOri data = new TOri();
            data.Read(row);
            // A repeated ID replaces the earlier row and its completion record, yet its ID is
            // added to kindIDs a second time.
            oriDatas[data.ID] = data;
            kindIDs.Add(data.ID);
            realDatas[data.ID] = new TReal();
        }
    }
}
