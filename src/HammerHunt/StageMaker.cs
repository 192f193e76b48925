/*
 * Builds mole lineups for the hammer-hunt minigame from the thief tables. GetRandomMoleList reads
 * five monster id and count pairs from a manager row, turns each id into a template Mole from its
 * table row, copies the template count times and then scrambles the order. Mole holds both table
 * values and per-mole runtime flags, MoleObject maps animation events to clip names, and Hole
 * groups moles with their scene objects.
 */
using System.Collections.Generic;
using TBL;
using TBL.WD_Minigame;
using UnityEngine;

namespace HammerHunt
{
  [System.Serializable]
  public class HoleReadyInfo
  {
    /// <summary>
    /// Three parallel five-entry arrays; entry i of each describes the same slot.
    /// </summary>
    public int[] resort_hole = new int[5] { 4, 5, 1, 3, 2 };
    public float[] delay = new float[5] { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };
    public GameManager.MoleType[] type = new GameManager.MoleType[5] { GameManager.MoleType.Normal, GameManager.MoleType.Boomber, GameManager.MoleType.Normal, GameManager.MoleType.Boomber, GameManager.MoleType.Dia };
  }

  [System.Serializable]
  public class Hole
  {
    public float StartTime;
    public List<Mole> List_MoleList = new List<Mole>();
    public List<MoleObject> List_MoleObj = new List<MoleObject>();
    public Transform EffectNode;
  }

  [System.Serializable]
  public class Mole
  {
    public GameManager.MoleType Type;

    public int Index;
    public int GainValue;

    public float Time;
    public float Delay;
    public float OriginalTime;

    public byte AngryUse;

    public bool isHideAnimating;
    public bool isShow;
    public bool isDead;
    public bool isIdle;
    public float ShowAfterTime;

    public bool isAngryMode;

    public Mole() { }


    /// <summary>
    /// Fills the table-backed fields from the thief row for this index; runtime flags keep their
    /// defaults.
    /// </summary>
    public Mole(int index)
    {
      MiniGameThief.Values m = MiniGameThief.map[index];

      Type = enumParse(m.UnitType);

      Index = m.Index;
      GainValue = m.Point;

      Time = m.StandTime;
      Delay = m.Delay;
      OriginalTime = m.LostTime;

      AngryUse = m.AngryUse;
    }

    /// <summary>
    /// Compares the table's unit type text with the enum names; unknown text falls back to Boomber.
    /// </summary>
    public GameManager.MoleType enumParse(string value)
    {
      if (value == GameManager.MoleType.Boomber.ToString())
        return GameManager.MoleType.Boomber;

      if (value == GameManager.MoleType.Dia.ToString())
        return GameManager.MoleType.Dia;

      if (value == GameManager.MoleType.Normal.ToString())
        return GameManager.MoleType.Normal;


      return GameManager.MoleType.Boomber;
    }

  }


  [System.Serializable]
  public class Animation
  {
    public string AnimationEventString;
    public GameManager.MoleAnimation AnimationEvent;

    public Animation(string EvnetString, GameManager.MoleAnimation EventType)
    {
      AnimationEventString = EvnetString;
      AnimationEvent = EventType;
    }
  }

  [System.Serializable]
  public class MoleObject
  {
    public bool isSetting;
    public UnityEngine.Animation Mole_Animation;
    public GameObject Mole_Obj;
    public GameManager.MoleType Type;
    public List<Animation> Animations = new List<Animation>();


    /// <summary>
    /// First clip mapped to the event, or null.
    /// </summary>
    public string GetMoleAnimation(GameManager.MoleAnimation anim)
    {
      for (int i = 0; i < Animations.Count; i++)
      {
        if (Animations[i].AnimationEvent == anim)
          return Animations[i].AnimationEventString;
      }
      return null;
    }
  }

  [System.Serializable]
  public class StageMaker
  {
    /// <summary>
    /// Does Count swaps of two random positions, which may be the same position, reordering the
    /// list in place.
    /// </summary>
    public void RandomMix(List<Mole> moleList)
    {
      for (int i = 0; i < moleList.Count; i++)
      {
        int randIdx1 = UnityEngine.Random.Range(0, moleList.Count);
        int randIdx2 = UnityEngine.Random.Range(0, moleList.Count);

        Mole temp = moleList[randIdx1];

        moleList[randIdx1] = moleList[randIdx2];
        moleList[randIdx2] = temp;
      }
    }
    /// <summary>
    /// Same mapping as Mole.enumParse, with Boomber for unrecognized text.
    /// </summary>
    public GameManager.MoleType enumParse(string value)
    {
      if (value == GameManager.MoleType.Boomber.ToString())
        return GameManager.MoleType.Boomber;

      if (value == GameManager.MoleType.Dia.ToString())
        return GameManager.MoleType.Dia;

      if (value == GameManager.MoleType.Normal.ToString())
        return GameManager.MoleType.Normal;

      return GameManager.MoleType.Boomber;

    }

    /// <summary>
    /// Counts 3, 2, 0, 0, 0 give five moles, three of the first monster and two of the second,
    /// before mixing. A table row is still read for an id whose count is 0.
    /// </summary>
    public List<Mole> GetRandomMoleList(int index)
    {
      List<Mole> container = new List<Mole>();


      int id_1 = MiniGameThiefManager.list[index].monster_1;
      int count_1 = MiniGameThiefManager.list[index].Count_1;
      Mole temp = new Mole(id_1);
      AddList(ref container, temp, count_1);


      int id_2 = MiniGameThiefManager.list[index].monster_2;
      int count_2 = MiniGameThiefManager.list[index].Count_2;
      temp = new Mole(id_2);
      AddList(ref container, temp, count_2);


      int id_3 = MiniGameThiefManager.list[index].monster_3;
      int count_3 = MiniGameThiefManager.list[index].Count_3;
      temp = new Mole(id_3);
      AddList(ref container, temp, count_3);


      int id_4 = MiniGameThiefManager.list[index].monster_4;
      int count_4 = MiniGameThiefManager.list[index].Count_4;
      temp = new Mole(id_4);
      AddList(ref container, temp, count_4);


      int id_5 = MiniGameThiefManager.list[index].monster_5;
      int count_5 = MiniGameThiefManager.list[index].Count_5;
      temp = new Mole(id_5);
      AddList(ref container, temp, count_5);


      RandomMix(container);

      return container;
    }


    /// <summary>
    /// Copies only table-backed fields into fresh Moles, so each copy has its own runtime state
    /// starting at defaults.
    /// </summary>
    public void AddList(ref List<Mole> moleList, Mole sample, int cnt)
    {
      for (int i = 0; i < cnt; i++)
      {
        Mole temp = new Mole();
        temp.Index = sample.Index;
        temp.Time = sample.Time;
        temp.GainValue = sample.GainValue;
        temp.Type = sample.Type;
        temp.Delay = sample.Delay;
        temp.OriginalTime = sample.OriginalTime;

        temp.AngryUse = sample.AngryUse;

        moleList.Add(temp);
      }
    }

  }
}
