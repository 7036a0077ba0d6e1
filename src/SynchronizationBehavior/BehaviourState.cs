/*
 * Gives each behaviour state an integer, grouped into value ranges. Basic and combat actions take
 * 0 to 24, and vehicles and the parachute take 100 to 173. Further states take 200 to 212, 300
 * alone, 400 to 409, and 500 to 555. GetAddedData produces a float array from a GameObject and
 * parameters. TriggerSpecialEvent takes a state together with such an array, and SpecialEvent
 * names the kinds of special handling.
 */
namespace SynchronizationBehavior
{
    public enum BehaviourState
    {
        /// <summary>
        /// At -1 it is the only negative member and lies outside every range below, so it stays
        /// distinct from Idle at 0.
        /// </summary>
        No = -1,

        Idle = 0,
        Run = 1,
        SitDown = 2,
        Dig = 3,
        /// <summary>
        /// Drink is 5 but is declared before Jump at 4, so declaration order and numeric order
        /// differ and sorting by value puts Jump first.
        /// </summary>
        Drink = 5,
        Jump = 4,
        Slide = 6,
        Walk = 7,

        /// <summary>
        /// Values 8 to 24 continue without gaps through the special, combat and cast states.
        /// </summary>
        Special1 = 8,
        Special2 = 9,
        Special3 = 10,
        
        Attack = 11,
        BeAttacked = 12,
        Defense1 = 13,
        Defense2 = 14,
        Defense3 = 15,
        Cast = 16,
        
        /// <summary>
        /// 抢劫
        /// </summary>
        Plunder = 17,
        /// <summary>
        /// 哈士奇被击飞
        /// </summary>
        HitFly = 18,
        
        /// <summary>
        /// 哈士奇投技能
        /// </summary>
        CTFCast = 19,
        
        /// <summary>
        /// 受创（用于联机拉扯的效果）
        /// </summary>
        Hurt = 20,
        
        /// <summary>
        /// 演示战斗抛动作
        /// </summary>
        Throw = 21,
        //技能动作

        /// <summary>
        /// 战斗站立
        /// </summary>
        CastIdle = 22,
        /// <summary>
        /// 战斗跑动
        /// </summary>
        CastRun = 23,
        /// <summary>
        /// 战斗跳跃
        /// </summary>
        CastJump = 24,

        /// <summary>
        /// Vehicle motions come in Run, Jump, Idle triplets three apart from 100. The stride breaks
        /// twice: 121 is unused before ScooterRun, and Parachute takes 131.
        /// </summary>
        BikeRun = 100,
        BikeJump = 101,
        BikeIdle = 102,
        BuggyRun = 103,
        BuggyJump = 104,
        BuggyIdle = 105,
        Gokart1Run = 106,
        Gokart1Jump = 107,
        Gokart1Idle = 108,
        Gokart2Run = 109,
        Gokart2Jump = 110,
        Gokart2Idle = 111,
        Gokart3Run = 112,
        Gokart3Jump = 113,
        Gokart3Idle = 114,

        // 座驾 1人车
        SoloWheelRun = 115,
        SoloWheelJump = 116,
        SoloWheelIdle = 117,
        // 座驾 2人车
        TwoWheelsRun = 118,
        TwoWheelsJump = 119,
        TwoWheelsIdle = 120,
        // 座驾 滑板车
        ScooterRun = 122,
        ScooterJump = 123,
        ScooterIdle = 124,
        // 座驾 独轮车
        UnicycleRun = 125,
        UnicycleJump = 126,
        UnicycleIdle = 127,
        // 座驾 滑板
        SkateboardRun = 128,
        SkateboardJump = 129,
        SkateboardIdle = 130,
        // 降落伞
        Parachute = 131,
        // 座驾 四驱车
        CylinderRun = 132,
        CylinderJump = 133,
        CylinderIdle = 134,
        // 座驾 全时四驱车
        AWDRun = 135,
        AWDJump = 136,
        AWDIdle = 137,
        // 座驾 玩具车
        SmallCarRun = 138,
        SmallCarJump = 139,
        SmallCarIdle = 140,
        // 座驾 弹簧
        PogoStickRun = 141,
        PogoStickJump = 142,
        PogoStickIdle = 143,
        // 座驾 指尖陀螺
        FidgetSpinnerRun = 144,
        FidgetSpinnerJump = 145,
        FidgetSpinnerIdle = 146,
        
        // 降落伞 动画 - 开伞
        Parachute_1_Open = 147,
        // 降落伞 动画 - 落地
        Parachute_1_Land = 148,
        // 降落伞 动画 - 循环 - 空中
        Parachute_1_Loop = 149,

        /// <summary>
        /// Riding a vehicle at a stop (150 on), and the battle royale's cars, karts and trikes (165 on).
        /// </summary>
        BikeRide = 150,
        /// <summary>
        /// Ride values follow the same vehicle order as the triplets but step by one. Bike goes
        /// from Run 100 to Ride 150 while Scooter goes from 122 to 157, so no fixed offset links a
        /// vehicle's Run to its Ride.
        /// </summary>
        BuggyRide = 151,
        Gokart1Ride = 152,
        Gokart2Ride = 153,
        Gokart3Ride = 154,
        SoloWheelRide = 155,
        TwoWheelsRide = 156,
        ScooterRide = 157,
        UnicycleRide = 158,
        SkateboardRide = 159,
        CylinderRide = 160,
        AWDRide = 161,
        SmallCarRide = 162,
        PogoStickRide = 163,
        FidgetSpinnerRide = 164,
        /// <summary>
        /// CarRun, GokartRun and TrikeRun return to triplets three apart at 165, 168 and 171.
        /// GokartRun is a separate member from Gokart1Run through Gokart3Run.
        /// </summary>
        CarRun = 165,
        CarJump = 166,
        CarIdle = 167,
        GokartRun = 168,
        GokartJump = 169,
        GokartIdle = 170,
        TrikeRun = 171,
        TrikeJump = 172,
        TrikeIdle = 173,

        /// <summary>
        /// Values 200 to 212 run without gaps, set apart from the movement and vehicle ranges.
        /// </summary>
        pant = 200,
        blinkeye = 201,
        smile = 202,
        smile2 = 203,
        smile3 = 204,
        idle1 = 205,
        idle2 = 206,
        laugh = 207,
        laugh2 = 208,
        laugh3 = 209,
        sad = 210,
        biglaugh = 211,
        talk = 212,

        /// <summary>
        /// 拔萝卜
        /// </summary>
        Seed = 300,

        /// <summary>
        /// Values 400 to 409 run without gaps, with the swim members at 405 to 408.
        /// </summary>
        Dying = 400,
        DyingLoopIdle = 401,
        DyingLoopRun = 402,
        StandUp = 403,
        Die = 404,
        SwimRun = 405,
        SwimIdle = 406,
        SwimDying = 407,
        SwimMove = 408,
        Fly_Jump = 409,
        //天天运动会动作
        Start = 500,
        /// <summary>
        /// With Start at 500, the values from here on run without gaps up to WorkBenchChangeTool at
        /// 555.
        /// </summary>
        TurnLeft2 = 501,
        TurnLeft = 502,
        SlowDown = 503,
        End = 504,
        Fall = 505,
        zenretec_anim_huaxue = 506,
        SpeedUp = 507,
        TurnRight2 = 508,
        TurnRight = 509,

        BigJump1 = 510,
        BigJump2 = 511,
        BigJump3 = 512,
        YuBei = 513,
        Pao = 514,
        ChongGuoZhongDian = 515,
        KuaLan = 516,
        Tiao = 517,
        ShuaiDao = 518,

        TiaoYuanPao = 519,
        TiaoYuanYuBei = 520,
        TiaoYuanTiao = 521,
        TiaoGaoPao = 522,
        TiaoGaoYuBei = 523,
        TiaoGaoTiao = 524,
        YuBeiIdle = 525,
        
        // 静止动作上半身 - 场景展示动作
        AthleticsIdle1 = 526,
        AthleticsIdle2 = 527,
        AthleticsIdle3 = 528,
        AthleticsIdle4 = 529,
        AthleticsIdle5 = 530,
        AthleticsIdle6 = 531,
        AthleticsIdle7 = 532,
        
        // 民运跑步开始动作
        StartYubei = 533,
        
        // 领奖动作上半身
        AthleticsAwards1 = 534,
        AthleticsAwards2 = 535,
        AthleticsAwards3 = 536,
        AthleticsAwards4 = 537,
        AthleticsAwards5 = 538,
        AthleticsAwards6 = 539,
        
        // 竞技 - 加速跑
        AthleticsJiasupao = 540,
        AthleticsManpao = 541,
        AthleticsManpaotingxia = 542,
        
        // 开箱子
        startOpenChest = 543,
        openChest = 544,
        endOpenChest = 545,
        
        //合金台
        Workbench = 546,
        
        /// <summary>
        /// These follow Workbench at 546 in an order unlike WorkBenchAnimType: Think is 554 here
        /// but 3 there, so converting between them needs a member-by-member mapping.
        /// </summary>
        WorkBenchStart = 547,
        WorkBenchWrench = 548,
        WorkBenchWrenchLeft = 549,
        WorkBenchBoltDriver = 550,
        WorkBenchHammerUp = 551,
        WorkBenchHammerFlank = 552,
        WorkBenchFinished = 553,
        WorkBenchThink = 554,
        WorkBenchChangeTool = 555,
    }

    /// <summary>
    /// Its float[] result is the same type that TriggerSpecialEvent takes as dataList; its inputs
    /// are a GameObject and an object array.
    /// </summary>
    public delegate float[] GetAddedData(UnityEngine.GameObject obj, object[] parameters);

    /// <summary>
    /// No is 0, so a default-initialised field of this type reads as No.
    /// </summary>
    public enum SpecialEvent
    {
        No = 0,
        ParameterBehaviour = 1,
        LocalPosition = 2
    }

    public delegate void TriggerSpecialEvent(BehaviourState behaviourState, float[] dataList);
}
