/// <summary>
/// Holds string constants that name visual-effect resources, grouped by feature: planting, factory
/// machines, fruit shots and explosions, UI, racing, player buffs, capture-the-flag and
/// teleporting. Nearly every value is built by appending a relative name to the Path prefix, and
/// the factory entries go through the nested factoryPath prefix. The teleport entry stands apart
/// under a different root. Because the members are const, each concatenation is folded at compile
/// time and the literal is copied into every assembly that reads it, so changing a value means
/// rebuilding those callers too. The class keeps no state and has no methods.
/// </summary>
public class EffectConfig
{
    /// <summary>
    /// Ends with a slash, and every entry appends a name without a leading one, so
    /// "Plant/Plant_Dig" becomes "Effect/Effect/Plant/Plant_Dig". Dropping the trailing slash would
    /// merge the folder and file names in every constant built from it.
    /// </summary>
    public const string Path = "Effect/Effect/";

    public const string CAPTURE_PIRATES_FAIL = Path + "Props/Net_Gray_0_No_Emputy";
    /// <summary>
    /// Holds the same string as CTF_PLAYER_DEAD, so both names resolve to one asset.
    /// </summary>
    public const string CAPTURE_PIRATES_SUCCEED = Path + "NPCS/Pirate/Pirate_Now_Disappear";
    public const string PLANT_RIPE = Path + "Plant/Fruits_Mature_Fruits";
    public const string PLANT_ROT = Path + "Plant/Fruits_Bad_Fruits";
    public const string PLANT_HARVEST = Path + "Plant/Plant_Harvest";
    public const string PLANT_DIG = Path + "Plant/Plant_Dig";
    public const string PLANT_PLANTING = Path + "Plant/Plant_Planting";
    /// <summary>
    /// A second-level prefix built from Path. Like Path, it ends with a slash, which the six
    /// factory constants below rely on when they append their names.
    /// </summary>
    public const string factoryPath = Path + "Factory/InSide/LV1_LV5/";
    public const string FACTORY_SMELTING1 = factoryPath + "SmeltingLV1_Now_Effect";
    public const string FACTORY_SMELTING2 = factoryPath + "SmeltingLV1_SmeltingMachineA005_Effect";
    public const string FACTORY_ASSEMBLY = factoryPath + "AssemblyLV1_Now_Effect";
    public const string FACTORY_PROCESSING = factoryPath + "ProcessingLV1_Now_Effect";
    public const string FACTORY_PAINTING1 = factoryPath + "PaintingLV1_Now_Effect";
    public const string FACTORY_PAINTING2 = factoryPath + "PaintingLV1_PaintingMachineRGB005_Light";

    /// <summary>
    /// Holds the same string as V2_FruitBoom_Watermelon, so both names load the same effect.
    /// </summary>
    public const string FRUIT_SCREENBOOM = Path + "zenretec/Zenretec_Now_FruitBoom";

    public const string FRUIT_SHOT_PATH = Path + "Props/Fruits_Now_Route";  // 炮弹轨迹
    public const string FRUIT_SHOT_PATH_F = Path + "Props/Fruits_Now_Route_f";  // 炮弹轨迹

    /// <summary>
    /// Lives under Movie, while the two shot-path variants above live under Props, so player shots
    /// and other shots load their trails from different folders.
    /// </summary>
    public const string FRUIT_SHOT_PATH_PLAYER = Path + "Movie/Fruit_Now_Route_Player";  // 炮弹轨迹


    public const string PLAYER_DIE_EFFECT = Path + "zenretec/Zenretec_Now_dead2"; // 人物云彩死亡
    public const string ATTERY_NOW_EFFECT = Path + "Others/CTF_Battery_Now_Effect"; // 载具爆炸

    public const string ZENRETEC_DRINKING = Path + "zenretec/Zenretec_Body_Drink"; // woogi喝水



    public const string FRUIT_SHOT_CHUNCK_PATH = Path + "Movie/Boom_Add"; // 炮弹烟花
    public const string FRUIT_SHOT_CHUNCK_BIG_PATH = Path + "Movie/Boom_Add_biger"; // 炮弹开花

    public const string FRUIT_CAPTURE_PIRATES_SUCCEED = Path + "NPCS/Pirate/Pirate_Now_FruitBoom";

    // woogi玩家的效果
    public const string V2_FruitBoom_Watermelon = Path + "zenretec/Zenretec_Now_FruitBoom";
    /// <summary>
    /// Differs from V2_FruitBoom_Watermelon above only by the "_Watermelon" suffix, so the two
    /// names load different assets despite their similar names.
    /// </summary>
    public const string Zenretec_Now_FruitBoom_Watermelon = Path + "zenretec/Zenretec_Now_FruitBoom_Watermelon";


    public const string TREBUCHET_START_SHOT = Path + "Movie/Trebuchet_Dummy001_Smoke"; //抛石车开炮效果
    public const string CANNON_SHOOTER_BOOM = Path + "Movie/Cannon_Object007_Boom"; //加农水果炮开炮爆炸效果
    public const string CANNON_SHOOTER_FIRE = Path + "Movie/Cannon_Object006_huohua"; //加农水果炮开炮火花效果

    public const string FRUIT_EXPLODE_1 = Path + "Movie/baozha_Catoon_shuiguotuan_radish";
    /// <summary>
    /// Each of these explosion constants points at the same effect family under Movie, with a
    /// different colour ending such as Red, White, Green, Orange or Violet. The numeric suffixes in
    /// the names are kept as they stand.
    /// </summary>
    public const string FRUIT_EXPLODE_23468 = Path + "Movie/baozha_Catoon_shuiguotuan_Red";
    public const string FRUIT_EXPLODE_5 = Path + "Movie/baozha_Catoon_shuiguotuan_White";
    public const string FRUIT_EXPLODE_7 = Path + "Movie/baozha_Catoon_shuiguotuan_Green";
    public const string FRUIT_EXPLODE_9 = Path + "Movie/baozha_Catoon_shuiguotuan_Orange";
    public const string FRUIT_EXPLODE_10 = Path + "Movie/baozha_Catoon_shuiguotuan_Violet";


    // UI效果部分
    public const string BTN_EFFECT_CIRCLE_DEFAULT = Path + "UI/UI_Circle"; //UI圈圈效果
    public const string BTN_EFFECT_CIRCLE_CLICK = Path + "UI/UI_Circle_DianJi"; //UI点击圈圈效果
    public const string HARVEST = Path + "UI/UI_Harvest"; //UI收获圈圈效果
    public const string USER_ONLINE = Path + "UI/UI_UserList";


    // 比赛导航
    public const string RACE_GAME_CUP = Path + "Props/Racing/RacingFinishTip_Now_Effect"; // 比赛结束时的效果
    public const string RACE_GAME_PLAYING = Path + "Props/Racing/Zenretec_Now_RancingNow"; // 比赛中的效果

    public const string BUFFER_EFFECT_LEFT_HAND_SPEED = Path + "zenretec/Zenretec_LeftHand_Speed"; // 左手加速效果
    public const string BUFFER_EFFECT_RIGHT_HAND_SPEED = Path + "zenretec/Zenretec_RightHand_Speed"; // 右手加速效果
    public const string BUFFER_EFFECT_BODY_SPEED = Path + "zenretec/Zenretec_Body_Speed"; // 左右手加速效果
    public const string BUFFER_EFFECT_PICK_MINING = Path + "zenretec/Zenretec_Pick_MiningUP"; // 挖矿加速效果
    public const string BUFFER_EFFECT_RIGHT_HAND_ATTACK = Path + "zenretec/Zenretec_RightHand_Aggressivity"; // 右手双倍攻击效果
    public const string BUFFER_EFFECT_BODY_SHIELD = Path + "zenretec/Zenretec_Body_baohu"; // 护盾效果
    public const string BUFFER_EFFECT_BODY_QUICK = Path + "zenretec/Zenretec_body_fistIcon";
    /// <summary>
    /// This is the same asset as ZENRETEC_DRINKING.
    /// </summary>
    public const string BUFFER_EFFECT_BODY_BLOOD = Path + "zenretec/Zenretec_Body_Drink";
    public const string BUFFER_EFFECT_BODY_ATTACK = Path + "zenretec/Zenretec_body_Sword_icon"; // 玩家重创队员效果


    // 夺旗模式
    public const string CTF_BLUE_GETFLAG = Path + "zenretec/Zenretec_Body_DuoQiBlue"; // 蓝队获得夺旗模式皮肤效果
    public const string CTF_RED_GETFLAG = Path + "zenretec/Zenretec_Body_DuoQiRed"; // 红队获得夺旗模式皮肤效果
    /// <summary>
    /// Reuses the pirate-disappear asset that CAPTURE_PIRATES_SUCCEED also names, so editing either
    /// string separates the two effects.
    /// </summary>
    public const string CTF_PLAYER_DEAD = Path + "NPCS/Pirate/Pirate_Now_Disappear"; // 夺旗模式死亡效果

    // 夺旗模式能量块拖尾效果
    public const string CTF_Apple_Contrail = Path + "zenretec/CTF_Apple_Contrail"; // 苹果
    public const string CTF_Banana_Contrail = Path + "zenretec/CTF_Banana_Contrail"; // 香蕉
    public const string CTF_Blackberry_Contrail = Path + "zenretec/CTF_Blackberry_Contrail"; // 黑莓
    public const string CTF_Blueberry_Contrail = Path + "zenretec/CTF_Blueberry_Contrail"; // 蓝莓
    public const string CTF_Carrot_Contrail = Path + "zenretec/CTF_Carrot_Contrail"; // 胡萝卜
    public const string CTF_Cucumber_Contrail = Path + "zenretec/CTF_Cucumber_Contrail"; // 小黄瓜
    /// <summary>
    /// The space inside "Dragon Fruit" is part of the resource name, so any lookup must match it
    /// exactly. The other contrail names have no spaces.
    /// </summary>
    public const string CTF_Dragon_Contrail = Path + "zenretec/CTF_Dragon Fruit_Contrail"; // 火龙果
    public const string CTF_Orange_Contrail = Path + "zenretec/CTF_Orange_Contrail"; // 橙子
    public const string CTF_Strawberry_Contrail = Path + "zenretec/CTF_Strawberry_Contrail"; // 草莓
    public const string CTF_Watermelon_Contrail = Path + "zenretec/CTF_Watermelon_Contrail"; // 西瓜

    // 传送
    public const string TRANSPORT_FFECT = "Models/NPCS/FireBalloonNPC/Effect_Teleporting"; // 传送闪光
}
