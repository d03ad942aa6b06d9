/*
 * Serializable records for saved game state. GameControlData stores the shot position, revive
 * count, rows passed, ball count, ad prop counters, and boxes and props as string lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


using DG.Tweening;

[System.Serializable]
public class ArchiveFlagData
{
    public int Y;
}

[System.Serializable]
public class GameControlData
    {
        public string archiveFlag = null;
        public Vector2 shotPosition;
        public int reviveCount =0;
        public int passRow=0;
        public int ballCount=0;
        public int adPropUseCount=0;
        public int adPropCount=0;
        public int adPropType=0;
        public int adPropCD=0;
        public List<string> boxes=new List<string>();
        public List<string> props = new List<string>();
    }
