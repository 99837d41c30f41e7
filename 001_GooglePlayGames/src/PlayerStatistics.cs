using System;
using UnityEngine;

/// <summary>
/// Player progress monitor.
/// </summary>
public class PlayerStatistics : MonoBehaviour
{
    /// <summary>
    /// Event invokes when high score has been reached.
    /// </summary>
    public static event Action<PlayerStatistics> onHighScore = (PlayerStatistics a) => { };

    /// <summary>
    /// Gets or sets the coins in current scene.
    /// </summary>
    /// <value>The coins in scene.</value>
    public int coinsInRun;

    /// <summary>
    /// Gets or sets the distance in current scene.
    /// </summary>
    /// <value>The distance in scene.</value>
    public float distanceInRun;

    /// <summary>
    /// Gets or sets the total score got at session by completing the tasks
    /// </summary>
    /// <value>The distance in scene.</value>
    public float scoreByTasks;

    /// <summary>
    /// Gets or sets the total score got at session by picking the coins
    /// </summary>
    /// <value>The distance in scene.</value>
    public float scoreByCoins;

    public MovementState movementState;

    public static int coinMultiplier = 1;
    public static int distanceMultiplier = 1;

    public static float maxBonusMul = 3f;
    public static float bonusMul = 1f;
    public int distanceBaseMul = 10;
    public int coinsBaseMul = 5;

    public int[] tasksMultiplyersValues = new int[]{ 1, 2, 3, 5 };

    public int coinsByTasks;

    public int finalScore;
    
    public static PlayerStatistics Find()
    {
        return Finder.Find<PlayerStatistics>();
    }

    public int multiplyer
    {
        get;
        private set;
    }

    public int multiplyerValue
    {
        get;
        private set;
    }

    public int tasksMulIndex;

    public int tasksMultiplyer
    {
        get
        {
            return this.tasksMultiplyersValues[this.tasksMulIndex];
        }
        set
        {
            // Out-of-range indexes are ignored, so tasksMultiplyer always reads a valid entry.
            if (value < this.tasksMultiplyersValues.Length)
                this.tasksMulIndex = value;
        }
    }

    #region Callbacks

    void Start()
    {
        // Distance is counted only between birth and death.
        base.enabled = false;
        PlayerData.Load();
        Hero.Find().onDead += this.HandleOnDie;
        Hero.Find().onBorn += this.OnHeroBorn;
            EventDispatcher.RegisterEvent("COIN_PICK", this, this.OnCoinPick);
    }

    #endregion

    /// <summary>
    /// Reset progress stats.
    /// </summary>
    public void Reset()
    {
        this.coinsInRun = 0;
        this.distanceInRun = 0f;
        this.scoreByTasks = 0f;
        this.scoreByCoins = 0f;
    }

    #region Event handlers

    void OnCoinPick(object sender)
    {
            this.coinsInRun += PlayerStatistics.coinMultiplier;
            // Coin score uses the distance multiplier plus bonusMul, not coinMultiplier; for
            // example 5 times (1 + 1) gives 10 per coin.
            this.scoreByCoins += this.coinsBaseMul *(PlayerStatistics.distanceMultiplier+bonusMul);
    }

    void OnHeroBorn(Hero hero)
    {
        base.enabled = true;
    }

    void HandleOnDie(Hero hero)
    {
        // High score tracks the integer part of run distance.
        if (PlayerData.highscore < (int)this.distanceInRun)
        {
            PlayerData.highscore = (int)this.distanceInRun;
            onHighScore(this);
        }

        PlayerData.coinsMax = System.Math.Max(this.coinsInRun, PlayerData.coinsMax);

        WalletHelper.FormOperation("Deposite", this.coinsInRun, "Coins", "Level failed", string.Empty, string.Empty, "Picked coins during level", "Success", string.Empty);

        PlayerData.coinsTotal += this.coinsInRun;
        PlayerData.lastCoins = this.coinsInRun;
        PlayerData.lastScore = (int)this.distanceInRun;
        PlayerData.Save();

        // scoreByTasks is not cleared on death; only Reset clears it.
        distanceInRun = 0f;
        coinsInRun = 0;
        scoreByCoins = 0;
        base.enabled = false;
    }

    #endregion

    void FixedUpdate()
    {
        var state = Finder.Find<HeroStateController>().GetActiveState().name;
        bool normal = state != "Idle" && state != "Death" && state != "MissionFinished" && state != "DeathTutorial";
        // The sum is truncated before scaling, so bonusMul 1.5 with multiplier 1 gives 2 times 10,
        // which is 20.
        this.multiplyer = (int)(PlayerStatistics.distanceMultiplier+bonusMul) * this.distanceBaseMul;
        this.multiplyerValue = (int)(PlayerStatistics.distanceMultiplier+bonusMul);
        // Distance grows only in running states, while movement is allowed and speed is positive.
        this.distanceInRun += normal && Movement.canMove && this.movementState.speed > 0f ? this.movementState.speed * Time.fixedDeltaTime * this.multiplyer : 0f;
    }
}
