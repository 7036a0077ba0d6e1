using UnityEngine;

namespace Quest
{
    /// <summary>
    /// 任务内容大类型
    /// </summary>
    public enum QuesetBuildingBluePrintType
    {
        /// <summary>
        /// Both members share the same comment; only the number tells them apart.
        /// </summary>
        buildingBlueprint=0,//建造图纸
        buildingBlueprintTest=1,//建造图纸
 
        
    }

    /// <summary>
    /// 任务类型聊天类型
    /// </summary>
    public enum QuestChatType
    {
        /// <summary>
        /// Zero is normalChat, so an unset chat type reads as ordinary chat.
        /// </summary>
        normalChat=0,
        cityChat=1,
        privateChat=2
    }

    /// <summary>
    /// 任务类型添加删除好友
    /// </summary>
    public enum QuestFriendType
    {
        /// <summary>
        /// Zero is addFriend, so an unset value reads as adding a friend.
        /// </summary>
        addFriend=0,
        deleteFriend =1
    }

    /// <summary>
    /// 任务类型游戏检测类型
    /// </summary>
    public enum QuestVBGameCheckType
    {
        /// <summary>
        /// This enum has a single member, so any default value means finishedGame.
        /// </summary>
        finishedGame=0,
       
    }

    /// <summary>
    /// 任务类型 搜到寻物小组起点找到建造图纸
    /// </summary>
    public enum QuestFindItemtype
    {
        /// <summary>
        /// One member, so every default value is findItem.
        /// </summary>
        findItem=0
    }

    public enum MiniGameTypeCheck
    {
        /// <summary>
        /// Any is -1, outside the range of the named games, so it cannot collide with a game
        /// number.
        /// </summary>
        Any = -1,//所有小游戏
        RaceGame = 0,
        CTF = 1,
        BR = 2,

    }

    // 任务类型 自建摊位卖出 摊位建造 摊位摆放 摊位建造时间等  QuestSellItemType变种
    public enum QuestStallStandType
    {
        /// <summary>
        /// Zero is building a stall, so an unset value reads as that.
        /// </summary>
        buildingStallStand = 0,//摊位建造
        putItemInStallStand=1,//摊位放东西
        buildingStallStandTime=2//摊位建造时间
        
    }

    /// <summary>
    /// 任务类型 添加用户道具
    /// </summary>
    public enum QuestUserItemType
    {
        /// <summary>
        /// One member, so every default value is userItem.
        /// </summary>
        userItem = 0,

    }

    /// <summary>
    /// 任务类型 迪拜寻物NPC对话
    /// </summary>
    public enum QuestFindPrestigeNPCType
    {
        /// <summary>
        /// One member, so every default value is findPrestigeNPC.
        /// </summary>
        findPrestigeNPC = 0,

    }

    /// <summary>
    /// 任务类型 搜索农场
    /// </summary>
    public enum QuestFindFarmType
    {
        /// <summary>
        /// One member, so every default value is findFarm.
        /// </summary>
        findFarm = 0,

    }

    /// <summary>
    /// 任务类型 搜索工厂
    /// </summary>
    public enum QuestFindFactoryType
    {
        /// <summary>
        /// One member, so every default value is findFactory.
        /// </summary>
        findFactory = 0,
    }

    /// <summary>
    /// 任务类型 搜到农场收获成熟作物
    /// </summary>
    public enum QuestHarvestCropsType
    {
        /// <summary>
        /// Zero counts any harvest; one is the variant over different crop types.
        /// </summary>
        harvestCrops = 0,
        harvestDifferentTypeCrops =1
    }

    /// <summary>
    /// 任务类型 迪拜农场NPC推荐内容
    /// </summary>
    public enum QuestPlantSeedType
    {
        /// <summary>
        /// One member, so every default value is plantSeedType.
        /// </summary>
        plantSeedType = 0,

    }

    /// <summary>
    /// 任务类型 分享
    /// </summary>
    public enum QuestShareFunctionType
    {
        /// <summary>
        /// Zero is sharing an open question, so an unset value reads as that.
        /// </summary>
        shareOpenQuestion = 0,
        sharePhoto = 1,
        
    }

    /// <summary>
    /// //服用美食  制造饮品
    /// </summary>
    public enum QuestMakeJuiceType
    {
        /// <summary>
        /// One member, so every default value is makeJuice.
        /// </summary>
        makeJuice = 0

    }

    /// <summary>
    /// //迪拜NPC建造摊位打开界面
    /// </summary>
    public enum QuestBuyItemType
    {
        /// <summary>
        /// The four buy kinds use 0 to 3, the same numbers as the matching kinds in
        /// QuestSellItemType.
        /// </summary>
        buyNormalItem = 0,
        buyAnythingItem=1,
        buyStockItem = 2,//买摊位商品
        buyKindItem=3
    }

    /// <summary>
    /// //迪拜NPC建造摊位打开界面
    /// </summary>
    public enum QuestSellItemType
    {
        /// <summary>
        /// The sell kinds use 0 to 3, the same numbers as the matching kinds in QuestBuyItemType.
        /// </summary>
        sellNormalItem = 0,
        sellAnythingItem = 1,
        sellStockItem = 2,//买摊位商品
        sellKindItem = 3
    }

    /// <summary>
    /// //迪拜街头捐赠箱
    /// </summary>
    public enum QuestDubaiBuildNPCChestType
    {
        /// <summary>
        /// Zero is donating an item, so an unset value reads as a donation.
        /// </summary>
        donateItem = 0,
        findConstructionStacks = 1,
        openDonatePlane=2,
        browseDonateInformation=3

    }

    public enum QuestGaemInstanceDigMine
    {
        /// <summary>
        /// One member, so every default value is gameInstanceDigMine.
        /// </summary>
        gameInstanceDigMine=0
    }

    public enum QuestGameInstanceCatchPirate
    {
        /// <summary>
        /// One member, so every default value is gameInstanceCatchPirate.
        /// </summary>
        gameInstanceCatchPirate = 0
    }


    /// <summary>
    /// 联盟砍树不是否有采集树任务
    /// </summary>
    public enum QuestBRGameCheckType
    {
        /// <summary>
        /// Zero is starting a game; winning a game is one and the rest follow up to 5.
        /// </summary>
        startOneGame = 0,
        winGame = 1,
        useItem = 2,
        pickupItem = 3,
        collectBuffer=4,
        addblood=5
    }

    /// <summary>
    /// 任务类型 收集道具
    /// </summary>
    public enum QuestCollectItemType
    {
        /// <summary>
        /// One member, so every default value is collectItem.
        /// </summary>
        collectItem = 0,
    }

    /// <summary>
    /// 任务类型 寻物NPC对话
    /// </summary>
    public enum QuestNewNPCDialogType
    {
        /// <summary>
        /// One member, so every default value is newNpcDialog.
        /// </summary>
        newNpcDialog = 0,
    }
    /// <summary>
    /// 任务类型  迪拜NPC箱子，没有片    放物品到迪拜箱子
    /// </summary>
    public enum QuestPutItemIntoNPCChestType
    {
        /// <summary>
        /// One member, so every default value is putItemIntoChest.
        /// </summary>
        putItemIntoChest = 0,
    }

    /// <summary>
    /// 任务类型 截屏
    /// </summary>
    public enum QuestScreenShotType
    {
        /// <summary>
        /// One member, so every default value is screenShot.
        /// </summary>
        screenShot = 0,
    }
    /// <summary>
    /// 任务类型 工厂打开生产面板
    /// </summary>
    public enum QuestMakeItemInFactoryType
    {
        /// <summary>
        /// Zero is making an item, one is spray painting.
        /// </summary>
        makeItem = 0,
        sprayPaintingItem=1
    }
    /// <summary>
    /// 任务类型 当前等级
    /// </summary>
    public enum QuestCheckPlayerLevelType
    {
        /// <summary>
        /// One member, so every default value is playerlevel.
        /// </summary>
        playerlevel = 0,
    }

    /// <summary>
    /// 任务类型 能否完成下个任务
    /// </summary>
    public enum QuestFinishOtherQuestType
    {
        /// <summary>
        /// Zero covers finishing other quests, one finishing a single other quest.
        /// </summary>
        finishOtherQuest = 0,
        finsishOneOtherQuest = 1,
    }
    /// <summary>
    /// 任务类型  下个任务，较前一个任务
    /// </summary>
    public enum QuestOtherQuestType
    {
        /// <summary>
        /// One member, so every default value is acceptNewQuest.
        /// </summary>
        acceptNewQuest = 0,
    }
    /// <summary>
    /// 任务类型  挖矿地图游戏
    /// </summary>
    public enum QuestDigMineIn3dWorld
    {
        /// <summary>
        /// One member, so every default value is digMine.
        /// </summary>
        digMine = 0,
    }
    /// <summary>
    /// 任务类型  抓怪物游戏结束怪异界城
    /// </summary>
    public enum QuestCatchPiratesIn3DWorldType
    {
        /// <summary>
        /// One member, so every default value is catchPirates.
        /// </summary>
        catchPirates = 0,
    }

    /// <summary>
    /// 任务类型  抓怪物怪异界城 查看NPC 任务完成
    /// </summary>
    public enum QuestCatchPiratesType
    {
        /// <summary>
        /// One member, so every default value is branchQuestCatchPirates.
        /// </summary>
        branchQuestCatchPirates = 0,
    }

    public enum QuestWatchVideoType
    {
        /// <summary>
        /// Zero is watching the video, one is answering its question.
        /// </summary>
        watchVideo = 0,
        answerVideoQuestion =1,
    }
    /// <summary>
    /// 任务类型  道具获得/完成获得
    /// </summary>
    public enum QuestGetOtherItemType
    {
        /// <summary>
        /// One member, so every default value is getOtherItem.
        /// </summary>
        getOtherItem = 0,
    }
}
