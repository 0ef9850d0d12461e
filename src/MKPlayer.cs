/*
 * Gives gameplay code a player API over the live MKGameData. Every property reads and writes
 * straight through MKTaggedSingleton<MKGameData>.Instance, so MKPlayer keeps no state of its own,
 * and changes persist only when MKGameDataSaver.Save runs. On top of those fields it adds coin and
 * nitro arithmetic, tutorial-step checks and part-ownership lookups.
 */
using UnityEngine;

public class MKPlayer : MKSingleton<MKPlayer>
{
    #region SERIALIZABLE

    /// ///////////////////////////////////////////////////////////////////////////
    ///   DECLARE HERE ALL THE NON PERSISTENT PROPERTIES YOU WANT TO SERIALIZE
    /// ///////////////////////////////////////////////////////////////////////////
	public const int CONST_TUTORIAL_STATE_1ST_RACE = 0;
	/// <summary>
	/// Steps run from 0 to 3 in play order. HasStartedTutorial relies on later steps having larger
	/// values.
	/// </summary>
	public const int CONST_TUTORIAL_STATE_1ST_MENU = 1;
	public const int CONST_TUTORIAL_STATE_2ND_RACE = 2;
	public const int CONST_TUTORIAL_STATE_FINISHED = 3;
	
    public int Nitros
    {
        get
        {
            return MKTaggedSingleton<MKGameData>.Instance.Nitros;

        }
        set
        {
            MKTaggedSingleton<MKGameData>.Instance.Nitros = value;
        }
    }

    public int Coins
    {
        get
        {
            return MKTaggedSingleton<MKGameData>.Instance.Coins;
        }
        set
        {
            MKTaggedSingleton<MKGameData>.Instance.Coins = value;
        }
    }
    
    public int CoinsMultiplier
    {
        get
        {
            return MKTaggedSingleton<MKGameData>.Instance.CoinsMultiplier;
        }
        // The private setter means other code changes the multiplier only through
        // ActivateCoinsMultiplier.
        private set
        {
            MKTaggedSingleton<MKGameData>.Instance.CoinsMultiplier = value;
        }
    }


    public int TutorialStep
    {
        get
        {
            return MKTaggedSingleton<MKGameData>.Instance.TutorialStep;

        }
        set
        {
            MKTaggedSingleton<MKGameData>.Instance.TutorialStep = value;
        }
    }



    /// <summary>
    /// Has no lower bound, so calling it at 0 nitros leaves -1. UseCoins behaves the same way with
    /// coins.
    /// </summary>
    public void UseNitro()
    {
        Nitros--;
    }

    public void AddNitros(int quantity)
    {
        Nitros = Nitros + quantity;
    }

    public void AddCoins(int quantity)
    {
        Coins = Coins + quantity;
    }

    public void UseCoins(int quantity)
    {
        Coins = Coins - quantity;
    }

    /// <summary>
    /// Example: quantity 10 with multiplier 2 adds 20 coins; a multiplier of 0 adds nothing.
    /// </summary>
    public void AddCoinsUsingMultiplier(int quantity)
    {
        AddCoins(quantity * CoinsMultiplier);
    }

    public void ActivateCoinsMultiplier(int multiplier)
    {
        CoinsMultiplier = multiplier;
    }

    /// <summary>
    /// True only for a multiplier of exactly 2; a multiplier of 3 gives false.
    /// </summary>
    public bool HasCoinsDoubler
    {
        get
        {
            return CoinsMultiplier == 2;
        }
    }
    #endregion


    public void CompleteTutorial()
    {
        // Same effect as FinishTutorial.
        TutorialStep = CONST_TUTORIAL_STATE_FINISHED;
    }

    public bool HasCompletedTutorial
    {
        get
        {
            return TutorialStep == CONST_TUTORIAL_STATE_FINISHED;
        }
    }

    public bool HasStartedTutorial
    {
        get
        {
            // True for every step after the first race, including FINISHED.
            return TutorialStep > CONST_TUTORIAL_STATE_1ST_RACE;
        }
    }

    public bool IsOnTutorialStep(int step)
    {
        return TutorialStep == step;
    }

    public void FinishTutorial()
    {
        TutorialStep = MKPlayer.CONST_TUTORIAL_STATE_FINISHED;
    }

    
    /// <summary>
    /// Logs the whole category row before reading the entry, and any nonzero entry means owned. An
    /// out-of-range category or partIndex throws IndexOutOfRangeException at the logging lines,
    /// before the lookup is reached.
    /// </summary>
    public bool OwnsPartWithIndex(int category, int partIndex)
    {

        for (int i = 0; i < MKTaggedSingleton<MKGameData>.Instance.PartsOwned[category].Length; i++)
        {
            BFDebug.Log("i = " + i + " PartsOwned [" + category + "]" + "+[" + (i) + "]=" + MKTaggedSingleton<MKGameData>.Instance.PartsOwned[category][i]);
        }
        BFDebug.Log("part index is = " + partIndex + " PartsOwned[" + category + "][" + partIndex + "]=" + MKTaggedSingleton<MKGameData>.Instance.PartsOwned[category][partIndex]);

        int ownedValue = MKTaggedSingleton<MKGameData>.Instance.PartsOwned[category][partIndex];
        BFDebug.Log("ownedValue");
        
        return ownedValue != 0;
    }

    

    public bool OwnsVehicle(int vehicleIndex)
    {   
        for (int i = 0; i < MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART].Length; i++)
        {
            BFDebug.Log("i = " + i + " PartsOwned [" + SCR_partData.CATEGORY_KART + "]" + "+[" + (i) + "]=" + MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][i]);
        }
        BFDebug.Log("vehicle index is = " + vehicleIndex + " PartsOwned[" + SCR_partData.CATEGORY_KART + "][" + vehicleIndex + "]=" + MKTaggedSingleton<MKGameData>.Instance.PartsOwned[SCR_partData.CATEGORY_KART][vehicleIndex]);
        // Vehicles are the kart row of PartsOwned, so vehicleIndex is a kart index.
        return OwnsPartWithIndex(SCR_partData.CATEGORY_KART, vehicleIndex);
    }

}
