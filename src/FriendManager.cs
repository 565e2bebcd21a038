/*
 * Runs the player's side of a battle: it builds up spawn energy over time, spends it to spawn the
 * soldier type picked in the HUD, and ends the match when Dead is called. LevelManager calls
 * SetData, then Init, then Restart when a match starts. SetData sets the energy rate and base hp,
 * Init builds one pool per soldier type, and Restart refills the starting energy and hooks the HUD
 * buttons to Select. While GameManager.playing is true, LateUpdate adds energy each frame, and
 * Select spends it through UsePower and SpawnCharacterRandom. Every change to nowPower is pushed
 * to the HUD through UpdatePowerShower.
 */
using BreakInfinity;
using Dalsaza.SpecialData.Language;
using Dalsaza.Tool.ObjectPool;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FriendManager : SpawnCharacter
{

    //------------------------------------------------------------

    [Header("-> Capecity")]
    public bool statePower;
    /// <summary>
    /// Current spawn energy as a whole number; UsePower refuses any spend that would take it below
    /// zero, while the timer and AddPower have no upper cap.
    /// </summary>
    public int nowPower;
    /// <summary>
    /// Energy points gained per second, taken from the stage's power level in SetData.
    /// </summary>
    public BigDouble speedPowerPerSec = 1;
    /// <summary>
    /// Seconds per energy point, the reciprocal of speedPowerPerSec; CalculateEnergy measures
    /// against it, so SetData must run before play starts.
    /// </summary>
    public float timeFillPower;
    /// <summary>
    /// One pool per soldier type, indexed like Select's _index: 0, 1 and 2 for Soldier_01 to
    /// Soldier_03.
    /// </summary>
    public ObjectPool<Characater>[] pools;
    /// <summary>
    /// Seconds gathered toward the next energy point; the leftover after each point is kept.
    /// </summary>
    public float cashTime;
    public int length;
    public Vector2 rangeMakeX;
    public Vector2 rangeMakeY;

    /// <summary>
    /// -1 means no soldier is picked, and SpawnCharacterRandom then spawns nothing.
    /// </summary>
    public int indexSelect = -1;
    public float fireRate = 0.5f;

    private int countMake;
    private Characater cashSpawn;

    public void Init()
    {
        length = 3;
        pools = new ObjectPool<Characater>[length];

        // Each pool is built from the current stage's soldier prefab with a size argument of 30
        // and hidden at once. Init runs at every match start, so the pools follow the stage being
        // played.
        pools[0] = new ObjectPool<Characater>(GameManager.timeLine.now.nowStage.GetSoldier(WaveEnemy.Type.Soldier_01, false).prefab, null, 30);
        pools[0].HideAll();

        pools[1] = new ObjectPool<Characater>(GameManager.timeLine.now.nowStage.GetSoldier(WaveEnemy.Type.Soldier_02, false).prefab, null, 30);
        pools[1].HideAll();

        pools[2] = new ObjectPool<Characater>(GameManager.timeLine.now.nowStage.GetSoldier(WaveEnemy.Type.Soldier_03, false).prefab, null, 30);
        pools[2].HideAll();

        // Clears the pick so nothing spawns until a HUD button calls Select.
        indexSelect = -1;
    }

    internal void SetData(StageData _stage)
    {
        _stage.Init();

        speedPowerPerSec = _stage.power.nowLevel.values[0].value;
        // BigDouble stores a mantissa and a power-of-ten exponent, so the reciprocal becomes a
        // float as mantissa × 10^exponent. Example: speedPowerPerSec 4 gives 1/4 = 2.5 × 10^-1, so
        // timeFillPower is 0.25 seconds per point.
        timeFillPower = (float)((BigDouble.One / speedPowerPerSec).Mantissa) * Mathf.Pow(10, (float)((BigDouble.One / speedPowerPerSec).Exponent));
        hp = _stage.hp.nowLevel.values[0].value;

        // Under one second per point means more than one point per second, and the HUD shows its
        // max-speed marker.
        if (timeFillPower < 1) GameManager.level.HUD.ShowSpeedMax();
    }

    public override void Start()
    {
        base.Start();
    }
    public override void Restart()
    {
        base.Restart();

        ResetEnergy();
        cashTime = 0;
        countMake = 0;

        // Passing Select here is what links the HUD soldier buttons to spawning.
        GameManager.level.HUD.InitShower(GameManager.timeLine.now.nowStage.soldiers, Select);
        UpdatePowerShower();
    }

    private void LateUpdate()
    {
        if (GameManager.playing)
        {
            // Energy builds only while a match runs, and it stops once Win or Lose clears playing.
            CalculateEnergy();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            AddPower(500);
        }
    } // Late Update

    //------------------------------------------------------------ Spawn

    public void Select(int _index)
    {
        indexSelect = _index;
        // Only a unit that spawned counts toward the spawn missions.
        if (!SpawnCharacterRandom())
        {
            return;
        }

        // Indexes 0 to 2 each add a soldier-specific mission, and Spawn_Units counts every
        // successful spawn.
        switch (indexSelect)
        {
            case 0:
                GameManager.dailyMission.Use(DailyMission.Mission.Spawn_FirtsSoldier);
                break;
            case 1:
                GameManager.dailyMission.Use(DailyMission.Mission.Spawn_SecondSoldier);
                break;
            case 2:
                GameManager.dailyMission.Use(DailyMission.Mission.Spawn_ThirdSoldier);
                break;
        }
        GameManager.dailyMission.Use(DailyMission.Mission.Spawn_Units);
    }

    private void SpawnCharacter()
    {
        switch (indexSelect)
        {
        }
    }

    private bool SpawnCharacterRandom()
    {
        if (indexSelect==-1)
        {
            return false;
        }

        // Spends the selected prefab's powerNeeded; when energy is short nothing spawns and false
        // is returned.
        if (UsePower(pools[indexSelect].prefab.powerNeeded))
        {
            cashSpawn = pools[indexSelect].EmptyObject;
            Vector2 pos = new Vector2();
            // X is offset from this manager's position by a random amount in rangeMakeX, while Y
            // is an absolute value in rangeMakeY. The target passed to Born mirrors X, e.g. a
            // spawn at (-8, 1.5) aims at (8, 1.5).
            pos.x = transform.position.x + UnityEngine.Random.RandomRange(rangeMakeX.x, rangeMakeX.y);
            pos.y = UnityEngine.Random.RandomRange(rangeMakeY.x, rangeMakeY.y);
            cashSpawn.Born(isEnemy, false,pos,new Vector2(-pos.x, pos.y));
            Add(cashSpawn);
            UpdatePowerShower();
            // Vibrate(2) is the heavy haptic.
            GameManager.Vibrate(2);
            return true;
        }
        return false;
    }

    private void End()
    {

    }

    //-------------------------------------------------------------

    [Header("-> Effect")]
    public ParticleSystem destoryParticle;

    public override void Dead()
    {
        destoryParticle.Play(true);
        base.Dead();
        GameManager.shake.Shake();
        // Lose(true) waits three seconds before the game-over screen.
        GameManager.level.Lose(true);
        
    } // solider Dead

    public override void Hit()
    {
        base.Hit();
        GameManager.shake.Shake();
    }

    public override void UpdateHp()
    {
        base.UpdateHp();
    }

    //------------------------------------------------------------ Tools

    public void ResetEnergy()
    {
        // Starting energy is Soldier_01's cost minus 3, with a floor of 0: a cost of 5 starts at
        // 2, and a cost of 2 starts at 0.
        nowPower = Mathf.Clamp((int)GameManager.timeLine.nowStage.GetSoldier(WaveEnemy.Type.Soldier_01,false).powerNeeded - 3,0, (int)GameManager.timeLine.nowStage.GetSoldier(WaveEnemy.Type.Soldier_01, false).powerNeeded);
        UpdatePowerShower();
    }

    public void CalculateEnergy()
    {
        cashTime += Time.deltaTime;
        // The HUD bar gets the fraction of the current period, 0 to 1 while cashTime is below
        // timeFillPower.
        GameManager.level.HUD.ShowPlayerEnergy(cashTime / timeFillPower, nowPower);

        // At most one point is added per frame, and any excess stays in cashTime. Example:
        // timeFillPower 0.25 and cashTime 0.3 give one point and leave 0.05.
        if (cashTime >= timeFillPower)
        {
            cashTime -= timeFillPower;
            nowPower++;
            nowPower = Mathf.Clamp(nowPower, 0, nowPower);
            UpdatePowerShower();
        }
    }

    private void UpdateShowerEnergy()
    {
        GameManager.level.HUD.ShowPlayerEnergy(cashTime, nowPower);
    }

    public void UpdateMaker()
    {
        GameManager.level.HUD.UpdateShowers();
    }

    public void UpdatePowerShower()
    {
        UpdateShowerEnergy();
        UpdateMaker();
    }

    public bool UsePower(int _value)
    {
        // Spending all the energy is allowed: nowPower 5 with _value 5 leaves 0.
        if (nowPower - _value < 0)
        {
            return false;
        }
        else
        {
            nowPower -= _value;
            UpdatePowerShower();
            return true;
        }
    }

    public void AddPower(int _value)
    {
        nowPower += _value;
        UpdatePowerShower();
    }
} // class end
