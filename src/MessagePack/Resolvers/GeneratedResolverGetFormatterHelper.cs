#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

#pragma warning disable SA1200 // Using directives should be placed correctly
#pragma warning disable SA1309 // Field names should not begin with underscore
#pragma warning disable SA1312 // Variable names should begin with lower-case letter
#pragma warning disable SA1403 // File may only contain a single namespace
#pragma warning disable SA1649 // File name should match first type name

namespace MessagePack.Resolvers
{
    using System;

    /// <summary>
    /// Holds no per-call state; its only field is the lookup table. Every successful GetFormatter
    /// call allocates a fresh formatter rather than handing back a stored one, so two calls for the
    /// same type yield two distinct objects. Any reuse of formatters has to happen in the code that
    /// calls this method. Being internal and static, the class cannot be instantiated and is
    /// reachable only from inside its own assembly.
    /// </summary>
    internal static class GeneratedResolverGetFormatterHelper
    {
        /// <summary>
        /// Keys are closed Type objects compared by Type equality. List&lt;int&gt; and
        /// IList&lt;int&gt; are different keys, and so are Tile and Tile[]. Values run from 0 to
        /// 535 with no gaps and no repeats, and each value is the case label in GetFormatter that
        /// builds the matching formatter. The readonly modifier fixes only the reference, not the
        /// contents. Nothing in this class adds or removes entries after the static constructor has
        /// run, so later calls only read the table.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;

        /// <summary>
        /// An explicit static constructor makes the runtime run this body exactly once, just before
        /// the first access to a static member. The table is therefore built on the first
        /// GetFormatter call rather than when the assembly loads. If anything in this body throws,
        /// the type stays uninitialised, and every later call to GetFormatter raises
        /// TypeInitializationException instead of returning a formatter.
        /// </summary>
        static GeneratedResolverGetFormatterHelper()
        {
            // The collection initializer calls Add once per pair. A repeated Type key therefore
            // throws ArgumentException during type initialisation rather than overwriting the
            // earlier entry. A repeated int value is not detected and would send two types to the
            // same case. The capacity 536 equals the 536 entries (indices 0 through 535), so the
            // dictionary is sized once and does not grow while it fills. Entries 0 to 67 are
            // collection types; entries from 68 on are single types.
            lookup = new global::System.Collections.Generic.Dictionary<Type, int>(536)
            {
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.Chat3D.ReceiveCityChatMessage>), 0 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.Chat3D.ReceiveChatMessage>), 1 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.Chat3D.BlockChatData>), 2 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.CitizenUserData>), 3 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.ZenretecConnectUserData>), 4 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.TeamInfo>), 5 },
                { typeof(global::System.Collections.Generic.List<int>), 6 },
                { typeof(global::System.Collections.Generic.List<float[]>), 7 },
                { typeof(global::System.Collections.Generic.List<global::AnimalMoveProtocol.AnimalMoveData>), 8 },
                { typeof(global::System.Collections.Generic.List<global::AvatarCustomData>), 9 },
                { typeof(global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<global::AvatarCustomData>>), 10 },
                { typeof(global::System.Collections.Generic.List<global::BackpackGoodsDesc>), 11 },
                { typeof(global::System.Collections.Generic.List<global::RewardBonus>), 12 },
                { typeof(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::RewardBonus>>), 13 },
                { typeof(global::System.Collections.Generic.List<global::RewardBonusResponse.RewardState>), 14 },
                { typeof(global::System.Collections.Generic.List<global::GiftBonusNetData.GiftInfo>), 15 },
                { typeof(global::System.Collections.Generic.List<global::CTFGameSpace.CTFPlayerData>), 16 },
                { typeof(global::System.Collections.Generic.List<string>), 17 },
                { typeof(global::System.Collections.Generic.List<global::CTFGameSpace.CTFRanking>), 18 },
                { typeof(global::System.Collections.Generic.List<global::CTFGameSpace.FightingData>), 19 },
                { typeof(global::System.Collections.Generic.List<global::CTFGameSpace.CTFSupplyConfig>), 20 },
                { typeof(global::System.Collections.Generic.List<global::CTFGameSpace.CTFApplyCommand>), 21 },
                { typeof(global::System.Collections.Generic.List<float>), 22 },
                { typeof(global::System.Collections.Generic.List<global::ChestReward>), 23 },
                { typeof(global::System.Collections.Generic.List<global::RewardData>), 24 },
                { typeof(global::System.Collections.Generic.List<global::PaintingDrawing>), 25 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.Farm.FarmPlantReturn>), 26 },
                { typeof(global::System.Collections.Generic.List<global::FunctionPopupData>), 27 },
                { typeof(global::BlockSpace.Tile[]), 28 },
                { typeof(global::System.Collections.Generic.List<global::MapCopySpace.BlueprintItemData>), 29 },
                { typeof(global::System.Collections.Generic.List<global::IDData>), 30 },
                { typeof(global::System.Collections.Generic.List<global::UOHMessage>), 31 },
                { typeof(global::System.Collections.Generic.List<global::ItemPrice>), 32 },
                { typeof(global::System.Collections.Generic.List<global::GlobalRankingData>), 33 },
                { typeof(global::System.Collections.Generic.List<global::UserGroupData>), 34 },
                { typeof(global::System.Collections.Generic.List<global::BusinessesItemData>), 35 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.MainQuestPremiseCondition>), 36 },
                { typeof(global::System.Collections.Generic.List<global::QuestBranch.BackQuestProcess>), 37 },
                { typeof(global::System.Collections.Generic.List<global::KartingRacing.RaceRoomInformation>), 38 },
                { typeof(global::System.Collections.Generic.List<global::KartingRacing.TeamMenberData>), 39 },
                { typeof(global::System.Collections.Generic.List<global::RaceSpace.kartingGradeData>), 40 },
                { typeof(global::System.Collections.Generic.List<global::System.Collections.Generic.List<global::RaceSpace.kartingGradeData>>), 41 },
                { typeof(global::System.Collections.Generic.List<global::RankingData>), 42 },
                { typeof(global::System.Collections.Generic.List<global::ReputationRangkingBar>), 43 },
                { typeof(global::System.Collections.Generic.List<global::TradeItemData>), 44 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.TrivialProtocol.RankingUserData>), 45 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.TrivialProtocol.Question>), 46 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.TrivialProtocol.IngegralClass>), 47 },
                { typeof(global::System.Collections.Generic.List<global::BufferInfo>), 48 },
                { typeof(global::ZenretecPlayDTO[]), 49 },
                { typeof(global::System.Collections.Generic.List<global::AnsweringSystem.AnsweriItemData>), 50 },
                { typeof(global::System.Collections.Generic.List<global::AnsweringSystem.QuestionDataPool>), 51 },
                { typeof(global::System.Collections.Generic.List<global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData>), 52 },
                { typeof(global::System.Collections.Generic.List<global::HomeGarden.GameInstanceHomeGardenAreaConfigData>), 53 },
                { typeof(global::SocktProtocol.WcWorldChunk.ModelData[]), 54 },
                { typeof(global::SocktProtocol.WcWorldChunk.MapData[]), 55 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.WcBuildingUpgrade.BuildingProgress>), 56 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.WcCatchPirates.PirateRewardDate>), 57 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.WcCatchPirates.CatchPiratesDamageValue>), 58 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.WcCatchPirates.ReceiveCatchPiratesMessage>), 59 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.WcNpcControl.MobileNPCDistribution>), 60 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.WcNpcControl.CreateNPC>), 61 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.RacingRankingData>), 62 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.RacingRewards>), 63 },
                { typeof(global::SocktProtocol.WcUserPos.MoveData[]), 64 },
                { typeof(global::System.Collections.Generic.List<global::SocktProtocol.WcUserPos.ObjectPositonData>), 65 },
                { typeof(global::System.Collections.Generic.Dictionary<string, string>), 66 },
                { typeof(global::AnimalMoveProtocol.AnimalModel[]), 67 },
                { typeof(global::ChatMessageType), 68 },
                { typeof(global::MessageSenderType), 69 },
                { typeof(global::SocktProtocol.Chat3D.MsgIdentityType), 70 },
                { typeof(global::MessageSource), 71 },
                { typeof(global::CTFGameSpace.FactionType), 72 },
                { typeof(global::CTFGameSpace.WeaponType), 73 },
                { typeof(global::BlockSpace.BlockBase), 74 },
                { typeof(global::NormeRa.RoleType), 75 },
                { typeof(global::NormeRa.DebuffType), 76 },
                { typeof(global::KartingRacing.RoomState), 77 },
                { typeof(global::KartingRacing.TeamMemberState), 78 },
                { typeof(global::MelvaVo.ItemKind), 79 },
                { typeof(global::AnsweringSystem.QuestionType), 80 },
                { typeof(global::AnsweringSystem.AnswerQuestionState), 81 },
                { typeof(global::HomeGarden.HomeGardenAreaState), 82 },
                { typeof(global::HomeGarden.BluePrintLockState), 83 },
                { typeof(global::NormeRa.SkillType), 84 },
                { typeof(global::IxreDex.MobileNPCType), 85 },
                { typeof(global::CustomData.Map.MapType), 86 },
                { typeof(global::BlockSpace.Tile), 87 },
                { typeof(global::SocktProtocol.Chat3D.SendChatMessage), 88 },
                { typeof(global::SocktProtocol.Chat3D.SendCityChatMessage), 89 },
                { typeof(global::SocktProtocol.Chat3D.SendCityHistoryChatMessage), 90 },
                { typeof(global::SocktProtocol.Chat3D.ReceiveChatMessage), 91 },
                { typeof(global::SocktProtocol.Chat3D.Receivemessage), 92 },
                { typeof(global::SocktProtocol.Chat3D.ReceiveCityChatMessage), 93 },
                { typeof(global::SocktProtocol.Chat3D.ReceiveHistroyCityChatMessage), 94 },
                { typeof(global::SocktProtocol.Chat3D.ReceivePrivateChatHistory), 95 },
                { typeof(global::SocktProtocol.Chat3D.BlockChatData), 96 },
                { typeof(global::SocktProtocol.Chat3D.BlockChat), 97 },
                { typeof(global::SocktProtocol.Chat3D.BlockUserMessage), 98 },
                { typeof(global::SocktProtocol.ReceiveSystemMessage), 99 },
                { typeof(global::SocktProtocol.SendCitizenList), 100 },
                { typeof(global::SocktProtocol.CitizenUserData), 101 },
                { typeof(global::SocktProtocol.ReciveCitizenList), 102 },
                { typeof(global::SocktProtocol.CityData), 103 },
                { typeof(global::SocktProtocol.ReceiveCitizenIsOnline), 104 },
                { typeof(global::SocktProtocol.ZenretecConnectUserData), 105 },
                { typeof(global::SocktProtocol.GetZenretecConnectUserList), 106 },
                { typeof(global::SocktProtocol.GetZenretecConnectUserOnline), 107 },
                { typeof(global::SocktProtocol.ReceiveOtherChatMessage), 108 },
                { typeof(global::SocktProtocol.SendCityChatHistoryTime), 109 },
                { typeof(global::SocktProtocol.ReceiveBadWordCallback), 110 },
                { typeof(global::SocktProtocol.TeamInfo), 111 },
                { typeof(global::SocktProtocol.TeamData), 112 },
                { typeof(global::SocktProtocol.GroupHistoryMsg), 113 },
                { typeof(global::SocktProtocol.ReadHistoryMsgs), 114 },
                { typeof(global::AnimalMoveProtocol.AnimalModel), 115 },
                { typeof(global::AnimalMoveProtocol.FoundAnimalClass), 116 },
                { typeof(global::AnimalMoveProtocol.AnimalMoveData), 117 },
                { typeof(global::AnimalMoveProtocol.AnimalMoveListData), 118 },
                { typeof(global::AnimalMoveProtocol.DealResetNpcClass), 119 },
                { typeof(global::AnimalMoveProtocol.ResetNpcClass), 120 },
                { typeof(global::AnimalMoveProtocol.CancelAnimal), 121 },
                { typeof(global::AvatarDressData), 122 },
                { typeof(global::AvatarDressBuyData), 123 },
                { typeof(global::AvatarCustomData), 124 },
                { typeof(global::AvatarBuyingData), 125 },
                { typeof(global::AvatarBuyingCallbackData), 126 },
                { typeof(global::BackpackGoodsDescRequest), 127 },
                { typeof(global::BackpackGoodsDesc), 128 },
                { typeof(global::BackpackGoodsDescRespose), 129 },
                { typeof(global::SocktProtocol.Balloon.BalloonData), 130 },
                { typeof(global::SocktProtocol.Balloon.NewOpen), 131 },
                { typeof(global::RewardBonus), 132 },
                { typeof(global::DailyBonusNetData), 133 },
                { typeof(global::RewardBonusRequest), 134 },
                { typeof(global::RewardBonusResponse.RewardState), 135 },
                { typeof(global::RewardBonusResponse), 136 },
                { typeof(global::GiftBonusNetData.GiftInfo), 137 },
                { typeof(global::GiftBonusNetData), 138 },
                { typeof(global::GiftBonusRequest), 139 },
                { typeof(global::GiftBonusResponse), 140 },
                { typeof(global::CTFGameSpace.CTFPlayerData), 141 },
                { typeof(global::CTFGameSpace.CTFPlayerRoomData), 142 },
                { typeof(global::CTFGameSpace.CTFGameMode), 143 },
                { typeof(global::CTFGameSpace.CTFPlayerProps), 144 },
                { typeof(global::CTFGameSpace.CTFPlayerPropsData), 145 },
                { typeof(global::CTFGameSpace.CTFPlayerStatus), 146 },
                { typeof(global::CTFGameSpace.CTFFlagReset), 147 },
                { typeof(global::CTFGameSpace.CTFFlagStatus), 148 },
                { typeof(global::CTFGameSpace.CTFRoundTimeOver), 149 },
                { typeof(global::CTFGameSpace.CTFVictoryOrDefeat), 150 },
                { typeof(global::CTFGameSpace.CTFGameOver), 151 },
                { typeof(global::CTFGameSpace.CTFRanking), 152 },
                { typeof(global::CTFGameSpace.CTFRankingData), 153 },
                { typeof(global::CTFGameSpace.FightingData), 154 },
                { typeof(global::CTFGameSpace.FightingDataInfo), 155 },
                { typeof(global::CTFGameSpace.CTFUpdateFlag), 156 },
                { typeof(global::CTFGameSpace.CTFPlayerPoints), 157 },
                { typeof(global::CTFGameSpace.CTFAttack), 158 },
                { typeof(global::CTFGameSpace.CTFLossHP), 159 },
                { typeof(global::CTFGameSpace.CTFBlood), 160 },
                { typeof(global::CTFGameSpace.CTFStart), 161 },
                { typeof(global::CTFGameSpace.CTFUserLeaveGame), 162 },
                { typeof(global::CTFGameSpace.CreateRoomData), 163 },
                { typeof(global::CTFGameSpace.CTFUpdateData), 164 },
                { typeof(global::CTFGameSpace.CTFleaveRoomData), 165 },
                { typeof(global::CTFGameSpace.CTFStartReady), 166 },
                { typeof(global::CTFGameSpace.CTFTeadyTimeOut), 167 },
                { typeof(global::CTFGameSpace.CTStartGameData), 168 },
                { typeof(global::CTFGameSpace.CTStartGameCallData), 169 },
                { typeof(global::CTFGameSpace.GetRankingData), 170 },
                { typeof(global::CTFGameSpace.GetStartGameData), 171 },
                { typeof(global::CTFGameSpace.CTFChatMessage), 172 },
                { typeof(global::CTFGameSpace.CTFChatMessageBack), 173 },
                { typeof(global::CTFGameSpace.CTFWaitingData), 174 },
                { typeof(global::CTFGameSpace.CTFUpdateUdpServer), 175 },
                { typeof(global::CTFGameSpace.CTFGetSupplyConfig), 176 },
                { typeof(global::CTFGameSpace.CTFSupplyConfig), 177 },
                { typeof(global::CTFGameSpace.CTFSupplyData), 178 },
                { typeof(global::CTFGameSpace.CTFApplyCommand), 179 },
                { typeof(global::CTFGameSpace.CTFGetApplyCommand), 180 },
                { typeof(global::CTFGameSpace.CTFCommanderSupply), 181 },
                { typeof(global::CTFGameSpace.AddSupplyBuff), 182 },
                { typeof(global::ChestReward), 183 },
                { typeof(global::ChestRewardInGameInstance), 184 },
                { typeof(global::TouchRequest), 185 },
                { typeof(global::TouchRsponse), 186 },
                { typeof(global::RewardData), 187 },
                { typeof(global::AnsweredBackData), 188 },
                { typeof(global::AnsweredData), 189 },
                { typeof(global::NextLevelRewardData), 190 },
                { typeof(global::NextLevelRewardBackData), 191 },
                { typeof(global::VideoWatchedTimeData), 192 },
                { typeof(global::VideoWatchedTimeBackData), 193 },
                { typeof(global::QuestAboutQuuestionData), 194 },
                { typeof(global::QuestAnsweredData), 195 },
                { typeof(global::GetQuestAnswerData), 196 },
                { typeof(global::QuestionData), 197 },
                { typeof(global::UseMachineClass), 198 },
                { typeof(global::UsePaintingMachineClass), 199 },
                { typeof(global::CheckProductStatusClass), 200 },
                { typeof(global::PaintingDrawing), 201 },
                { typeof(global::PaintingDrawingList), 202 },
                { typeof(global::MakeProductionClass), 203 },
                { typeof(global::SocktProtocol.Farm.FarmPlantRequest), 204 },
                { typeof(global::SocktProtocol.Farm.FarmRequestSoilInfomation), 205 },
                { typeof(global::SocktProtocol.Farm.FarmPlantReturn), 206 },
                { typeof(global::SocktProtocol.Farm.FarmSoilInfoCallback), 207 },
                { typeof(global::SocktProtocol.Farm.FarmDestroyPlant), 208 },
                { typeof(global::SocktProtocol.Farm.FarmHarvestRequest), 209 },
                { typeof(global::SocktProtocol.Farm.FarmHarvestReturn), 210 },
                { typeof(global::SocktProtocol.OnlineFriends), 211 },
                { typeof(global::SocktProtocol.OnlineOrOffline), 212 },
                { typeof(global::SocktProtocol.FriendRequest), 213 },
                { typeof(global::SocktProtocol.LuaBackDoorFunction), 214 },
                { typeof(global::changeVersionInformation), 215 },
                { typeof(global::UserID), 216 },
                { typeof(global::FunctionPopupData), 217 },
                { typeof(global::FunctionBaseResponse), 218 },
                { typeof(global::MapCopySpace.GameInstanceConfigData), 219 },
                { typeof(global::MapCopySpace.GameInstanceID), 220 },
                { typeof(global::MapCopySpace.GameInstanceDestoryQuestItem), 221 },
                { typeof(global::MapCopySpace.GameInstanceReward), 222 },
                { typeof(global::MapCopySpace.GameInstanceQuestRewardData), 223 },
                { typeof(global::MapCopySpace.GameInstanceQuestReward), 224 },
                { typeof(global::MapCopySpace.FindQuestNPC), 225 },
                { typeof(global::MapCopySpace.GetQuestNPCPosition), 226 },
                { typeof(global::MapCopySpace.FindRecipientQuestNPC), 227 },
                { typeof(global::MapCopySpace.BlueprintItemData), 228 },
                { typeof(global::MapCopySpace.BlueprintData), 229 },
                { typeof(global::MapCopySpace.AttackHurtData), 230 },
                { typeof(global::MapCopySpace.GameInstanceDoorPostion), 231 },
                { typeof(global::MapCopySpace.GameInstanceChestData), 232 },
                { typeof(global::MapCopySpace.SendGameInstanceDropId), 233 },
                { typeof(global::IDData), 234 },
                { typeof(global::SendGarageHttpData), 235 },
                { typeof(global::SendGarageLvHttpData), 236 },
                { typeof(global::UpgradeParts), 237 },
                { typeof(global::PartParameter), 238 },
                { typeof(global::RequestUpgradePart), 239 },
                { typeof(global::StoreGoodTrade), 240 },
                { typeof(global::StoreGoodBack), 241 },
                { typeof(global::RequestMakeJuiceTempClass), 242 },
                { typeof(global::CallbackMakeJuiceTempClass), 243 },
                { typeof(global::GetPrivateHistoryMessage), 244 },
                { typeof(global::GetGroupHistoryMessage), 245 },
                { typeof(global::ReceivePrivateMessage), 246 },
                { typeof(global::UOHMessage), 247 },
                { typeof(global::UnreadOrHistoryMessage), 248 },
                { typeof(global::ItemPrice), 249 },
                { typeof(global::ItemWorth), 250 },
                { typeof(global::GlobalRanking), 251 },
                { typeof(global::GlobalRankingData), 252 },
                { typeof(global::GlobalRankings), 253 },
                { typeof(global::UserGroupData), 254 },
                { typeof(global::IdentityData), 255 },
                { typeof(global::BusinessesItemData), 256 },
                { typeof(global::BusinessesData), 257 },
                { typeof(global::MyWorthData), 258 },
                { typeof(global::TeamWorthData), 259 },
                { typeof(global::NetWorthData), 260 },
                { typeof(global::TotalAssetData), 261 },
                { typeof(global::GRankingData), 262 },
                { typeof(global::ResponseInGameClass), 263 },
                { typeof(global::RequestBagData), 264 },
                { typeof(global::ResetQuestLineClass), 265 },
                { typeof(global::DialogRequst), 266 },
                { typeof(global::SocktProtocol.Quest.QuestData), 267 },
                { typeof(global::SocktProtocol.Quest.UpdateQuestData), 268 },
                { typeof(global::SocktProtocol.Quest.JumpQuestData), 269 },
                { typeof(global::SocktProtocol.QuestChatData), 270 },
                { typeof(global::SocktProtocol.FinishTaskRequest), 271 },
                { typeof(global::SocktProtocol.NetGetStartRes), 272 },
                { typeof(global::SocktProtocol.QuestID), 273 },
                { typeof(global::SocktProtocol.QuestCheckPointData), 274 },
                { typeof(global::SocktProtocol.QuestGiveUpData), 275 },
                { typeof(global::SocktProtocol.FinishRequestData), 276 },
                { typeof(global::SocktProtocol.CheckPointResponse), 277 },
                { typeof(global::SocktProtocol.MainQuestPremiseCondition), 278 },
                { typeof(global::SocktProtocol.ReciveMainQuestPremiseConditionData), 279 },
                { typeof(global::SocktProtocol.ReciveNewMainQuestUserStateData), 280 },
                { typeof(global::QuestBranch.QuestBranchbackData), 281 },
                { typeof(global::QuestBranch.BackQuestProcess), 282 },
                { typeof(global::QuestBranch.QuestBranchBackQuestProcesss), 283 },
                { typeof(global::KartingRacing.RoomBaseData), 284 },
                { typeof(global::KartingRacing.RoomData), 285 },
                { typeof(global::KartingRacing.RoomRefresh), 286 },
                { typeof(global::KartingRacing.RequestRoomListClass), 287 },
                { typeof(global::KartingRacing.RequestCreateRoomClass), 288 },
                { typeof(global::KartingRacing.RequestJoinRoom), 289 },
                { typeof(global::KartingRacing.RequestJoinRoomClass), 290 },
                { typeof(global::KartingRacing.RequestKickoutUserClass), 291 },
                { typeof(global::KartingRacing.RequestSwitchVehicleData), 292 },
                { typeof(global::KartingRacing.ReceiveSwitchVehicleData), 293 },
                { typeof(global::KartingRacing.RaceRoomInformation), 294 },
                { typeof(global::KartingRacing.ResponseRoomListData), 295 },
                { typeof(global::KartingRacing.ResponseRoomData), 296 },
                { typeof(global::KartingRacing.TeamMenberData), 297 },
                { typeof(global::KartingRacing.ResponseJoinRoomClass), 298 },
                { typeof(global::KartingRacing.ResponseNewUserJoinClass), 299 },
                { typeof(global::KartingRacing.UserLeaveRoomClass), 300 },
                { typeof(global::KartingRacing.UserUpdateStatusClass), 301 },
                { typeof(global::KartingRacing.ResponseUpdateStatusClass), 302 },
                { typeof(global::KartingRacing.ResponseKickoutUserClass), 303 },
                { typeof(global::KartingRacing.UserBeKickedClass), 304 },
                { typeof(global::KartingRacing.NewHostInRoom), 305 },
                { typeof(global::KartingRacing.UpdatePlayerState), 306 },
                { typeof(global::RaceSpace.UserBasicInfo), 307 },
                { typeof(global::RaceSpace.SendGameStartClass), 308 },
                { typeof(global::RaceSpace.UserInfo), 309 },
                { typeof(global::RaceSpace.RequestKartingRankData), 310 },
                { typeof(global::RaceSpace.kartingGradeData), 311 },
                { typeof(global::RaceSpace.kartingRankData), 312 },
                { typeof(global::RaceSpace.ResponseTimeOutClass), 313 },
                { typeof(global::RaceSpace.SendTimeOutClass), 314 },
                { typeof(global::RaceSpace.ResponseReadyClass), 315 },
                { typeof(global::RaceSpace.SendReadyClass), 316 },
                { typeof(global::RaceSpace.RaceConfigClass), 317 },
                { typeof(global::RankingRequestData), 318 },
                { typeof(global::RankingData), 319 },
                { typeof(global::RankingReceiveData), 320 },
                { typeof(global::ReputationRangkingBar), 321 },
                { typeof(global::AcceptDonationsRankData), 322 },
                { typeof(global::GetEndPointClass), 323 },
                { typeof(global::LapTimeCounter), 324 },
                { typeof(global::GameSettingData), 325 },
                { typeof(global::SendSettingData), 326 },
                { typeof(global::ShareRequest), 327 },
                { typeof(global::ShareRequest1), 328 },
                { typeof(global::SharadataInfo), 329 },
                { typeof(global::StoryRequest), 330 },
                { typeof(global::TradeMessage), 331 },
                { typeof(global::TradeItemData), 332 },
                { typeof(global::TradeUpdateArray), 333 },
                { typeof(global::TradeUpdateMessage), 334 },
                { typeof(global::SocktProtocol.TrivialProtocol.ChallengeIdAndTypeClass), 335 },
                { typeof(global::SocktProtocol.TrivialProtocol.RequestStartNewGameClass), 336 },
                { typeof(global::SocktProtocol.TrivialProtocol.RequestChallengeIdClass), 337 },
                { typeof(global::SocktProtocol.TrivialProtocol.RequestStartCallbackClass), 338 },
                { typeof(global::SocktProtocol.TrivialProtocol.AnswerQuestionClass), 339 },
                { typeof(global::SocktProtocol.TrivialProtocol.Question), 340 },
                { typeof(global::SocktProtocol.TrivialProtocol.MeleeChallengeClass), 341 },
                { typeof(global::SocktProtocol.TrivialProtocol.TeamChallengeClass), 342 },
                { typeof(global::SocktProtocol.TrivialProtocol.GetLastTeamChallengeCallbackClass), 343 },
                { typeof(global::SocktProtocol.TrivialProtocol.RankingUserData), 344 },
                { typeof(global::SocktProtocol.TrivialProtocol.RankingListData), 345 },
                { typeof(global::SocktProtocol.TrivialProtocol.RequestJoinMeleeClass), 346 },
                { typeof(global::SocktProtocol.TrivialProtocol.JoinCallbackClass), 347 },
                { typeof(global::SocktProtocol.TrivialProtocol.ReceiveMeleeClass), 348 },
                { typeof(global::SocktProtocol.TrivialProtocol.CheckMeleeTimeIsUpCallbackClass), 349 },
                { typeof(global::SocktProtocol.TrivialProtocol.CheckTimeOut), 350 },
                { typeof(global::SocktProtocol.TrivialProtocol.CheckTimeOutCallback), 351 },
                { typeof(global::SocktProtocol.TrivialProtocol.StartTeamTempClass), 352 },
                { typeof(global::SocktProtocol.TrivialProtocol.NewUserJoinTeamClass), 353 },
                { typeof(global::SocktProtocol.TrivialProtocol.CheckTimeIsUpCallbackClass), 354 },
                { typeof(global::SocktProtocol.TrivialProtocol.AcceptOrRefuseTempClass), 355 },
                { typeof(global::SocktProtocol.TrivialProtocol.SponsorTeamChallengeClass), 356 },
                { typeof(global::SocktProtocol.TrivialProtocol.SponsorTeamCallbackData), 357 },
                { typeof(global::SocktProtocol.TrivialProtocol.ChallengeYourTeamTempClass), 358 },
                { typeof(global::SocktProtocol.TrivialProtocol.AcceptChallengeTempClass), 359 },
                { typeof(global::SocktProtocol.TrivialProtocol.QuestionListTempClass), 360 },
                { typeof(global::SocktProtocol.TrivialProtocol.GetAQuestionClass), 361 },
                { typeof(global::SocktProtocol.TrivialProtocol.AnswerInfoTempClass), 362 },
                { typeof(global::SocktProtocol.TrivialProtocol.IngegralClass), 363 },
                { typeof(global::SocktProtocol.TrivialProtocol.MeleeRankClass), 364 },
                { typeof(global::SocktProtocol.TrivialProtocol.StartChallengeCallbackClass), 365 },
                { typeof(global::SocktProtocol.User.NetworkError), 366 },
                { typeof(global::SocktProtocol.User.Login), 367 },
                { typeof(global::SocktProtocol.User.LoginCB), 368 },
                { typeof(global::SendCarPartScoresData), 369 },
                { typeof(global::RequestRacePlayerCount), 370 },
                { typeof(global::singleRacingRequest), 371 },
                { typeof(global::CarEffectInfo), 372 },
                { typeof(global::CarParamRequst), 373 },
                { typeof(global::PersonDetailData), 374 },
                { typeof(global::PersonDetailSendData), 375 },
                { typeof(global::BufferInfo), 376 },
                { typeof(global::BufferListData), 377 },
                { typeof(global::BufferRequest), 378 },
                { typeof(global::BufferAddRequest), 379 },
                { typeof(global::BufferAddRequestCTF), 380 },
                { typeof(global::BufferNext), 381 },
                { typeof(global::BufferEndRequest), 382 },
                { typeof(global::BuffCreateRequest), 383 },
                { typeof(global::ZenretecPlayLog), 384 },
                { typeof(global::ZenretecPlayDTO), 385 },
                { typeof(global::ZenretecPlayStatusInfo), 386 },
                { typeof(global::ZenretecPlayGetGameStatus), 387 },
                { typeof(global::AnsweringSystem.AnsweriItemData), 388 },
                { typeof(global::AnsweringSystem.QuestionDataPool), 389 },
                { typeof(global::AnsweringSystem.QuestionDataPoolList), 390 },
                { typeof(global::AnsweringSystem.QuestionIdDATAPool), 391 },
                { typeof(global::AnsweringSystem.QuestionGetBuffData), 392 },
                { typeof(global::AnsweringSystem.AnswerStateData), 393 },
                { typeof(global::HomeGarden.GameInstanceHomeGardenConfigData), 394 },
                { typeof(global::HomeGarden.GameInstanceHomeGardenAreaConfigData), 395 },
                { typeof(global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData), 396 },
                { typeof(global::HomeGarden.GameInstanceHomeGardenAreaBlueprintData), 397 },
                { typeof(global::HomeGarden.UpdataBlueprintDataStateFormServer), 398 },
                { typeof(global::HomeGarden.UpdateGardenAreaStateFormServer), 399 },
                { typeof(global::HomeGarden.OnReceiveUpdataBlueprintDataStateFormServer), 400 },
                { typeof(global::HomeGarden.UpdataBlueprintDataFromServer), 401 },
                { typeof(global::HomeGarden.GetBlueprintConfigFromServer), 402 },
                { typeof(global::HomeGarden.GetBlueprintConfigFromServerByGardenId), 403 },
                { typeof(global::HomeGarden.GetBlueprintConfigFromServerByBlueprintIds), 404 },
                { typeof(global::HomeGarden.GetHomeGardenID), 405 },
                { typeof(global::HomeGarden.GetHomeGardenInfo), 406 },
                { typeof(global::HomeGarden.GetMapDataFromServer), 407 },
                { typeof(global::HomeGarden.UpdateMapBlocksFromServer), 408 },
                { typeof(global::HomeGarden.GetAreaConfingDataFromServer), 409 },
                { typeof(global::HomeGarden.GetAreaConfigFromServer), 410 },
                { typeof(global::HomeGarden.GetHomeGardenMapData), 411 },
                { typeof(global::SocktProtocol.WcWorldChunk.ModelData), 412 },
                { typeof(global::SocktProtocol.WcWorldChunk.MapData), 413 },
                { typeof(global::HomeGarden.GetGardenMapDataFromServer), 414 },
                { typeof(global::HomeGarden.HomeGardenEditBlocks), 415 },
                { typeof(global::Cmd), 416 },
                { typeof(global::IDCmd), 417 },
                { typeof(global::UserCmd), 418 },
                { typeof(global::SocktProtocol.WcAttack.Attack), 419 },
                { typeof(global::SocktProtocol.WcAttack.Hurt), 420 },
                { typeof(global::SocktProtocol.WcAttack.DebuffHurt), 421 },
                { typeof(global::SocktProtocol.WcAttack.UseSkill), 422 },
                { typeof(global::SocktProtocol.WcAttack.Loss), 423 },
                { typeof(global::SocktProtocol.WcAttack.AttackMessage), 424 },
                { typeof(global::SocktProtocol.WcAttack.LoseHatre), 425 },
                { typeof(global::SocktProtocol.WcAttack.NPC), 426 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.GetUpgradeableBuildings), 427 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.BuildingProgress), 428 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.UpgradeableBuildings), 429 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.DonateCoins), 430 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.DonateCoinsResult), 431 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.BuildingUpgrade), 432 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.TestUpgrade), 433 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.BuildingUpgradeInside), 434 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.BuildingUpgradeEnd), 435 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.UpgradeMessage), 436 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.RequestUpgradeInfo), 437 },
                { typeof(global::SocktProtocol.WcBuildingUpgrade.UpgradeInfo), 438 },
                { typeof(global::SocktProtocol.WcCatchPirates.PirateRewardDate), 439 },
                { typeof(global::SocktProtocol.WcCatchPirates.PirateDate), 440 },
                { typeof(global::SocktProtocol.WcCatchPirates.PiratePositionDate), 441 },
                { typeof(global::SocktProtocol.WcCatchPirates.WcCatchPiratesDate), 442 },
                { typeof(global::SocktProtocol.WcCatchPirates.GameInstancePirateRewardData), 443 },
                { typeof(global::SocktProtocol.WcCatchPirates.WcSendCatchPirateId), 444 },
                { typeof(global::SocktProtocol.WcCatchPirates.CatchPiratesDamageValue), 445 },
                { typeof(global::SocktProtocol.WcCatchPirates.ReceiveCatchPiratesMessage), 446 },
                { typeof(global::SocktProtocol.WcCatchPirates.ReceiveCatchPiratesReward), 447 },
                { typeof(global::SocktProtocol.WcControlObject.UseObject), 448 },
                { typeof(global::SocktProtocol.WcControlObject.Available), 449 },
                { typeof(global::SocktProtocol.WcControlObject.UpdatePos), 450 },
                { typeof(global::SocktProtocol.WcControlObject.LeaveObject), 451 },
                { typeof(global::SocktProtocol.WcItemProcess.RequestUseItem), 452 },
                { typeof(global::SocktProtocol.WcItemProcess.CODE), 453 },
                { typeof(global::SocktProtocol.WcItemProcess.ReceiveUseItem), 454 },
                { typeof(global::SocktProtocol.WcNpcControl.MobileNPCDistribution), 455 },
                { typeof(global::SocktProtocol.WcNpcControl.RequestCreateNPC), 456 },
                { typeof(global::SocktProtocol.WcNpcControl.CreateNPC), 457 },
                { typeof(global::SocktProtocol.WcNpcControl.AgreeCreateNPC), 458 },
                { typeof(global::SocktProtocol.WcNpcControl.Movement), 459 },
                { typeof(global::SocktProtocol.WcNpcControl.ReviveNPC), 460 },
                { typeof(global::SocktProtocol.WcNpcControl.RequestCancelControlClass), 461 },
                { typeof(global::SocktProtocol.WcNpcControl.RequestNPCInfo), 462 },
                { typeof(global::SocktProtocol.WcNpcControl.GetNPCInfo), 463 },
                { typeof(global::SocktProtocol.WcNpcControl.ReceiveANpcControlClass), 464 },
                { typeof(global::SocktProtocol.WcNpcControl.ForbiddenUpload), 465 },
                { typeof(global::SocktProtocol.WcNpcControl.KillNpc), 466 },
                { typeof(global::SocktProtocol.WcNpcControl.BackNPCPosition), 467 },
                { typeof(global::SocktProtocol.WcNpcRevenue.WcNpcRevenueAllocationData), 468 },
                { typeof(global::SocktProtocol.WcNpcRevenue.WcNpcRevenueReadData), 469 },
                { typeof(global::SocktProtocol.RacingRankingData), 470 },
                { typeof(global::SocktProtocol.ReceiveRacingRankingData), 471 },
                { typeof(global::SocktProtocol.RacingRewards), 472 },
                { typeof(global::SocktProtocol.ReceiveRacingRewardsData), 473 },
                { typeof(global::SocktProtocol.WcUserGet.RequsetCollect), 474 },
                { typeof(global::SocktProtocol.WcUserGet.ReceiveCollect), 475 },
                { typeof(global::SocktProtocol.WcUserGet.ReceiveUnreadSpoil), 476 },
                { typeof(global::SocktProtocol.WcUserGet.UserNickName), 477 },
                { typeof(global::SocktProtocol.WcUserGet.GetSearchUserInfoData), 478 },
                { typeof(global::SocktProtocol.WcUserLevel.LevelData_Request), 479 },
                { typeof(global::SocktProtocol.WcUserLevel.LevelData_Receive), 480 },
                { typeof(global::SocktProtocol.WcUserLevel.UpdateExp), 481 },
                { typeof(global::SocktProtocol.WcUserPos.Join), 482 },
                { typeof(global::SocktProtocol.WcUserPos.RequestEnterRoom), 483 },
                { typeof(global::SocktProtocol.WcUserPos.Joined), 484 },
                { typeof(global::SocktProtocol.WcUserPos.Leave), 485 },
                { typeof(global::SocktProtocol.WcUserPos.LeavePos), 486 },
                { typeof(global::SocktProtocol.WcUserPos.Movement), 487 },
                { typeof(global::SocktProtocol.WcUserPos.MoveData), 488 },
                { typeof(global::SocktProtocol.WcUserPos.RequestUsersInRoom), 489 },
                { typeof(global::SocktProtocol.WcUserPos.ReceiveUsersInRoom), 490 },
                { typeof(global::SocktProtocol.WcUserPos.ResetPos), 491 },
                { typeof(global::SocktProtocol.WcUserPos.NewVillage), 492 },
                { typeof(global::SocktProtocol.WcUserPos.GetObjectsPos), 493 },
                { typeof(global::SocktProtocol.WcUserPos.ObjectPositonData), 494 },
                { typeof(global::SocktProtocol.WcUserPos.ObjectsPos), 495 },
                { typeof(global::SocktProtocol.WcUserProfile.UserAvatar), 496 },
                { typeof(global::SocktProtocol.WcUserProfile.UserCareerData), 497 },
                { typeof(global::SocktProtocol.WcUserProfile.SetUserCareerData), 498 },
                { typeof(global::SocktProtocol.WcUserProfile.BackUserCareerData), 499 },
                { typeof(global::SocktProtocol.WcUserProps.SetProp), 500 },
                { typeof(global::SocktProtocol.WcUserProps.UseProp), 501 },
                { typeof(global::SocktProtocol.WcUserProps.TakeFood), 502 },
                { typeof(global::SocktProtocol.WcUserProps.StopTakeFood), 503 },
                { typeof(global::SocktProtocol.WcUserProps.AddEnergyCS), 504 },
                { typeof(global::SocktProtocol.WcUserProps.AddEnergySC), 505 },
                { typeof(global::SocktProtocol.WcVendor.ExistStall), 506 },
                { typeof(global::SocktProtocol.WcVendor.ExistStall_01), 507 },
                { typeof(global::SocktProtocol.WcVendor.RequestCreateStall), 508 },
                { typeof(global::SocktProtocol.WcVendor.CreateStall), 509 },
                { typeof(global::SocktProtocol.WcVendor.RemoveStall), 510 },
                { typeof(global::SocktProtocol.WcVendor.RequestStallStocks), 511 },
                { typeof(global::SocktProtocol.WcVendor.StallStocks), 512 },
                { typeof(global::SocktProtocol.WcVendor.RequestUpdateStallStocks), 513 },
                { typeof(global::SocktProtocol.WcVendor.UpdateStallStocks), 514 },
                { typeof(global::SocktProtocol.WcVendor.RequestBuy), 515 },
                { typeof(global::SocktProtocol.WcVendor.TradingResult), 516 },
                { typeof(global::SocktProtocol.WcWorldChunk.SetBlocks), 517 },
                { typeof(global::SocktProtocol.WcWorldChunk.EditBlocks), 518 },
                { typeof(global::SocktProtocol.WcWorldChunk.RequestMapData), 519 },
                { typeof(global::SocktProtocol.WcWorldChunk.NetMapData), 520 },
                { typeof(global::SocktProtocol.WcWorldChunk.ModelPos), 521 },
                { typeof(global::SocktProtocol.WcWorldChunk.RequestUserInChunk), 522 },
                { typeof(global::SocktProtocol.WcWorldChunk.RequestMovableModels), 523 },
                { typeof(global::SocktProtocol.WcWorldChunk.MovableModels), 524 },
                { typeof(global::SocktProtocol.WcWorldModel.RequestModel), 525 },
                { typeof(global::SocktProtocol.WcWorldModel.ReceiveModel), 526 },
                { typeof(global::SocktProtocol.WcWorldModel.RequestLoadModels), 527 },
                { typeof(global::SocktProtocol.WcWorldModel.ReceiveLoadModels), 528 },
                { typeof(global::SocktProtocol.WcWorldModel.SearchModel), 529 },
                { typeof(global::SocktProtocol.WcWorldModel.SearchPrimaryModel), 530 },
                { typeof(global::SocktProtocol.WcWorldModel.BesideModel), 531 },
                { typeof(global::SocktProtocol.WcWorldModel.SearchCityName), 532 },
                { typeof(global::SocktProtocol.WcWorldSystemMessage.RequestUnreadSpoil), 533 },
                { typeof(global::SocktProtocol.WcWorldSystemMessage.ReceiveUnreadSpoil), 534 },
                { typeof(global::FenbeNex.BagItemData), 535 },
            };
        }

        /// <summary>
        /// Resolution takes two steps: a hash lookup from t to its index, then a switch from the
        /// index to a constructor call. For t = typeof(List&lt;int&gt;) the lookup yields 6, and
        /// case 6 builds ListFormatter&lt;int&gt;. For t = typeof(int) the lookup fails and null
        /// comes back, because only List&lt;int&gt; is registered, not int. The result is typed
        /// object, so the caller has to cast it to the formatter type for t. A table index paired
        /// with the wrong case would only show up at that cast.
        /// </summary>
        internal static object GetFormatter(Type t)
        {
            // Receives the table index. Its value means something only when TryGetValue returns
            // true; otherwise the method returns before reading it.
            int key;
            // Passing a null t makes Dictionary.TryGetValue throw ArgumentNullException, so
            // callers must supply a type. Matching is exact. A subclass of a registered type, an
            // interface it implements, or the open generic List<> finds no entry and takes the
            // not-found branch.
            if (!lookup.TryGetValue(t, out key))
            {
                // Null is the not-found signal. An unregistered type does not cause an exception
                // here, so a caller has to test the result before casting or using it.
                return null;
            }

            // Every index from 0 to 535 has exactly one case below, and each case calls a
            // parameterless constructor. Registering another type means adding a table entry with
            // an unused index and a case with the same number here. Changing an existing index
            // means editing both places together, otherwise a type is routed to another type's
            // formatter.
            switch (key)
            {
                // Cases 0 to 67 use the library's generic collection formatters, parameterised by
                // the element type. This list's element type is registered separately at 93. The
                // list and its element are different Type keys, and each needs its own case.
                case 0: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.Chat3D.ReceiveCityChatMessage>();
                // Element type is registered at 91. Lists 0 and 1 have different element types, so
                // they are separate keys with separate ListFormatter instantiations even though
                // they sit in the same namespace.
                case 1: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.Chat3D.ReceiveChatMessage>();
                // Element type is registered at 96. The list entry's index does not follow from
                // the element's index by any fixed offset, so look up each pairing in the table
                // rather than computing it.
                case 2: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.Chat3D.BlockChatData>();
                // Element type is registered at 101. Both the list and its element carry the same
                // namespace, but only the element's formatter at case 101 lives in a
                // namespace-specific formatter namespace; the generic ListFormatter here does not.
                case 3: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.CitizenUserData>();
                // Element type is registered at 105, inside the run of single-type entries that
                // starts at 99.
                case 4: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.ZenretecConnectUserData>();
                // Element type is registered at 111. Removing entry 111 would leave this list
                // entry in place; GetFormatter for the element alone would then return null while
                // the list still resolved.
                case 5: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.TeamInfo>();
                // List<int> has an entry but int does not. GetFormatter(typeof(List<int>)) returns
                // this formatter, while GetFormatter(typeof(int)) returns null. The same split
                // applies to string under entry 17 and float under entry 22.
                case 6: return new MessagePack.Formatters.ListFormatter<int>();
                // The element type here is float[], which has no entry of its own in this table. A
                // lookup of typeof(float[]) goes down the not-found branch and yields null, even
                // though the list of them resolves to this case.
                case 7: return new MessagePack.Formatters.ListFormatter<float[]>();
                // Element type is registered at 117.
                case 8: return new MessagePack.Formatters.ListFormatter<global::AnimalMoveProtocol.AnimalMoveData>();
                // Element type is registered at 124. This exact list type is also the value type
                // of the dictionary at entry 10, so one Type object appears both as a key here and
                // inside another key.
                case 9: return new MessagePack.Formatters.ListFormatter<global::AvatarCustomData>();
                // DictionaryFormatter takes the key and value types as two type arguments. Its
                // value type, List<AvatarCustomData>, is exactly entry 9, so looking up that value
                // type on its own returns case 9's formatter. The string key type has no entry.
                case 10: return new MessagePack.Formatters.DictionaryFormatter<string, global::System.Collections.Generic.List<global::AvatarCustomData>>();
                // Element type is registered at 128.
                case 11: return new MessagePack.Formatters.ListFormatter<global::BackpackGoodsDesc>();
                // Element type is registered at 132. Entry 13 wraps this same list one level
                // deeper, so List<RewardBonus> is both a key here and the element type there.
                case 12: return new MessagePack.Formatters.ListFormatter<global::RewardBonus>();
                // A nested list. The outer element type, List<RewardBonus>, is entry 12, whose own
                // element is entry 132. That gives three Type keys with three cases. Entry 41
                // repeats the pattern with 40 and 311.
                case 13: return new MessagePack.Formatters.ListFormatter<global::System.Collections.Generic.List<global::RewardBonus>>();
                // The element is a nested type, RewardBonusResponse.RewardState, registered at
                // 135. Its single-type formatter name flattens the nesting with an underscore, as
                // case 135 shows.
                case 14: return new MessagePack.Formatters.ListFormatter<global::RewardBonusResponse.RewardState>();
                // The element is the nested type GiftBonusNetData.GiftInfo, registered at 137,
                // whose formatter name is likewise flattened with an underscore.
                case 15: return new MessagePack.Formatters.ListFormatter<global::GiftBonusNetData.GiftInfo>();
                // Element type is registered at 141, the first index of the run 141 to 182 that
                // shares the CTFGameSpace namespace.
                case 16: return new MessagePack.Formatters.ListFormatter<global::CTFGameSpace.CTFPlayerData>();
                // List<string> is registered while string itself is not, so
                // GetFormatter(typeof(string)) returns null.
                case 17: return new MessagePack.Formatters.ListFormatter<string>();
                // Element type is registered at 152.
                case 18: return new MessagePack.Formatters.ListFormatter<global::CTFGameSpace.CTFRanking>();
                // Element type is registered at 154.
                case 19: return new MessagePack.Formatters.ListFormatter<global::CTFGameSpace.FightingData>();
                // Element type is registered at 177, far from this list entry. Indices follow no
                // grouping between a list and its element.
                case 20: return new MessagePack.Formatters.ListFormatter<global::CTFGameSpace.CTFSupplyConfig>();
                // Element type is registered at 179.
                case 21: return new MessagePack.Formatters.ListFormatter<global::CTFGameSpace.CTFApplyCommand>();
                // List<float> here and List<float[]> at entry 7 are separate keys with separate
                // cases, and neither float nor float[] has an entry of its own.
                case 22: return new MessagePack.Formatters.ListFormatter<float>();
                // Element type is registered at 183.
                case 23: return new MessagePack.Formatters.ListFormatter<global::ChestReward>();
                // Element type is registered at 187.
                case 24: return new MessagePack.Formatters.ListFormatter<global::RewardData>();
                // Element type is registered at 201.
                case 25: return new MessagePack.Formatters.ListFormatter<global::PaintingDrawing>();
                // Element type is registered at 206, in the Farm namespace run 204 to 210.
                case 26: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.Farm.FarmPlantReturn>();
                // Element type is registered at 217.
                case 27: return new MessagePack.Formatters.ListFormatter<global::FunctionPopupData>();
                // Arrays use ArrayFormatter and are keyed by the array type Tile[]. Tile alone is
                // entry 87 with its own formatter. A List<Tile> lookup would return null, since
                // only the array form is registered.
                case 28: return new MessagePack.Formatters.ArrayFormatter<global::BlockSpace.Tile>();
                // Element type is registered at 228.
                case 29: return new MessagePack.Formatters.ListFormatter<global::MapCopySpace.BlueprintItemData>();
                // Element type is registered at 234.
                case 30: return new MessagePack.Formatters.ListFormatter<global::IDData>();
                // Element type is registered at 247.
                case 31: return new MessagePack.Formatters.ListFormatter<global::UOHMessage>();
                // Element type is registered at 249.
                case 32: return new MessagePack.Formatters.ListFormatter<global::ItemPrice>();
                // Element type is registered at 252.
                case 33: return new MessagePack.Formatters.ListFormatter<global::GlobalRankingData>();
                // Element type is registered at 254.
                case 34: return new MessagePack.Formatters.ListFormatter<global::UserGroupData>();
                // Element type is registered at 256.
                case 35: return new MessagePack.Formatters.ListFormatter<global::BusinessesItemData>();
                // Element type is registered at 278.
                case 36: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.MainQuestPremiseCondition>();
                // Element type is registered at 282, a nested-namespace class in QuestBranch.
                case 37: return new MessagePack.Formatters.ListFormatter<global::QuestBranch.BackQuestProcess>();
                // Element type is registered at 294.
                case 38: return new MessagePack.Formatters.ListFormatter<global::KartingRacing.RaceRoomInformation>();
                // Element type is registered at 297.
                case 39: return new MessagePack.Formatters.ListFormatter<global::KartingRacing.TeamMenberData>();
                // Element type is registered at 311. Entry 41 uses this exact list type as its own
                // element, so removing this entry would leave 41 resolvable while its inner list
                // type fell through to null.
                case 40: return new MessagePack.Formatters.ListFormatter<global::RaceSpace.kartingGradeData>();
                // Outer list whose element type is entry 40. Resolving the full nesting touches
                // three keys: 41, 40 and 311.
                case 41: return new MessagePack.Formatters.ListFormatter<global::System.Collections.Generic.List<global::RaceSpace.kartingGradeData>>();
                // Element type is registered at 319.
                case 42: return new MessagePack.Formatters.ListFormatter<global::RankingData>();
                // Element type is registered at 321.
                case 43: return new MessagePack.Formatters.ListFormatter<global::ReputationRangkingBar>();
                // Element type is registered at 332.
                case 44: return new MessagePack.Formatters.ListFormatter<global::TradeItemData>();
                // Element type is registered at 344. Its neighbour 46 points at 340, so the list
                // entries 45 and 46 list their elements in the opposite order to the element
                // entries.
                case 45: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.TrivialProtocol.RankingUserData>();
                // Element type is registered at 340.
                case 46: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.TrivialProtocol.Question>();
                // Element type is registered at 363.
                case 47: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.TrivialProtocol.IngegralClass>();
                // Element type is registered at 376. The next case, 49, is the first array after
                // 28.
                case 48: return new MessagePack.Formatters.ListFormatter<global::BufferInfo>();
                // Array of ZenretecPlayDTO. The element formatter is at index 385.
                case 49: return new MessagePack.Formatters.ArrayFormatter<global::ZenretecPlayDTO>();
                // Element type is registered at 388.
                case 50: return new MessagePack.Formatters.ListFormatter<global::AnsweringSystem.AnsweriItemData>();
                // Element type is registered at 389.
                case 51: return new MessagePack.Formatters.ListFormatter<global::AnsweringSystem.QuestionDataPool>();
                // Element type is registered at 396. Entries 52 and 53 point at 396 and 395, again
                // in reverse order.
                case 52: return new MessagePack.Formatters.ListFormatter<global::HomeGarden.GameInstanceHomeGardenBlueprintConfigData>();
                // Element type is registered at 395.
                case 53: return new MessagePack.Formatters.ListFormatter<global::HomeGarden.GameInstanceHomeGardenAreaConfigData>();
                // Array of the type registered at 412. Only the array form is keyed here; a List
                // of the same element type has no entry.
                case 54: return new MessagePack.Formatters.ArrayFormatter<global::SocktProtocol.WcWorldChunk.ModelData>();
                // Array of the type registered at 413.
                case 55: return new MessagePack.Formatters.ArrayFormatter<global::SocktProtocol.WcWorldChunk.MapData>();
                // Element type is registered at 428.
                case 56: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.WcBuildingUpgrade.BuildingProgress>();
                // Element type is registered at 439.
                case 57: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.WcCatchPirates.PirateRewardDate>();
                // Element type is registered at 445.
                case 58: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.WcCatchPirates.CatchPiratesDamageValue>();
                // Element type is registered at 446.
                case 59: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.WcCatchPirates.ReceiveCatchPiratesMessage>();
                // Element type is registered at 455.
                case 60: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.WcNpcControl.MobileNPCDistribution>();
                // Element type is registered at 457.
                case 61: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.WcNpcControl.CreateNPC>();
                // Element type is registered at 470.
                case 62: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.RacingRankingData>();
                // Element type is registered at 472.
                case 63: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.RacingRewards>();
                // Array of the type registered at 488. The nested type WcUserPos.MoveData keeps
                // its namespace path in the formatter name at case 488.
                case 64: return new MessagePack.Formatters.ArrayFormatter<global::SocktProtocol.WcUserPos.MoveData>();
                // Element type is registered at 494.
                case 65: return new MessagePack.Formatters.ListFormatter<global::SocktProtocol.WcUserPos.ObjectPositonData>();
                // Both the key and value types are string, and neither has an entry. This
                // dictionary type and entry 10 are the only dictionary keys in the table.
                case 66: return new MessagePack.Formatters.DictionaryFormatter<string, string>();
                // Array of the type registered at 115. This is the last collection entry; every
                // case after it builds a formatter for one non-collection type.
                case 67: return new MessagePack.Formatters.ArrayFormatter<global::AnimalMoveProtocol.AnimalModel>();
                // From 68 on, each case builds a formatter dedicated to one type, named after it
                // with a Formatter suffix. Types in the global namespace get formatters directly
                // in MessagePack.Formatters, as here. Types in a namespace get them in
                // MessagePack.Formatters followed by that same namespace, as in case 70.
                case 68: return new MessagePack.Formatters.ChatMessageTypeFormatter();
                case 69: return new MessagePack.Formatters.MessageSenderTypeFormatter();
                // Namespace mirroring: the type SocktProtocol.Chat3D.MsgIdentityType maps to
                // MessagePack.Formatters.SocktProtocol.Chat3D.MsgIdentityTypeFormatter. Moving a
                // type to another namespace therefore changes both the table key and the formatter
                // path in this case.
                case 70: return new MessagePack.Formatters.SocktProtocol.Chat3D.MsgIdentityTypeFormatter();
                case 71: return new MessagePack.Formatters.MessageSourceFormatter();
                case 72: return new MessagePack.Formatters.CTFGameSpace.FactionTypeFormatter();
                case 73: return new MessagePack.Formatters.CTFGameSpace.WeaponTypeFormatter();
                case 74: return new MessagePack.Formatters.BlockSpace.BlockBaseFormatter();
                case 75: return new MessagePack.Formatters.NormeRa.RoleTypeFormatter();
                case 76: return new MessagePack.Formatters.NormeRa.DebuffTypeFormatter();
                case 77: return new MessagePack.Formatters.KartingRacing.RoomStateFormatter();
                case 78: return new MessagePack.Formatters.KartingRacing.TeamMemberStateFormatter();
                case 79: return new MessagePack.Formatters.MelvaVo.ItemKindFormatter();
                case 80: return new MessagePack.Formatters.AnsweringSystem.QuestionTypeFormatter();
                case 81: return new MessagePack.Formatters.AnsweringSystem.AnswerQuestionStateFormatter();
                case 82: return new MessagePack.Formatters.HomeGarden.HomeGardenAreaStateFormatter();
                case 83: return new MessagePack.Formatters.HomeGarden.BluePrintLockStateFormatter();
                case 84: return new MessagePack.Formatters.NormeRa.SkillTypeFormatter();
                case 85: return new MessagePack.Formatters.IxreDex.MobileNPCTypeFormatter();
                case 86: return new MessagePack.Formatters.CustomData.Map.MapTypeFormatter();
                // Tile is registered here as a single type and at 28 as an array. Both entries are
                // needed because the table holds the array and the element as two separate keys.
                case 87: return new MessagePack.Formatters.BlockSpace.TileFormatter();
                // Cases 88 to 98 share one namespace, so their formatters all sit in the matching
                // formatter namespace. Keys and cases are kept in the same order, which lets a
                // reader check them side by side.
                case 88: return new MessagePack.Formatters.SocktProtocol.Chat3D.SendChatMessageFormatter();
                case 89: return new MessagePack.Formatters.SocktProtocol.Chat3D.SendCityChatMessageFormatter();
                case 90: return new MessagePack.Formatters.SocktProtocol.Chat3D.SendCityHistoryChatMessageFormatter();
                // Formatter for the element type of the list at entry 1.
                case 91: return new MessagePack.Formatters.SocktProtocol.Chat3D.ReceiveChatMessageFormatter();
                // Formatter names copy the type name character for character, including case.
                // Receivemessage here and ReceiveChatMessage at 91 are different types with
                // different formatters. Renaming either type requires renaming its formatter to
                // match.
                case 92: return new MessagePack.Formatters.SocktProtocol.Chat3D.ReceivemessageFormatter();
                // Formatter for the element type of the list at entry 0. The list is registered
                // earlier in the table than its element.
                case 93: return new MessagePack.Formatters.SocktProtocol.Chat3D.ReceiveCityChatMessageFormatter();
                case 94: return new MessagePack.Formatters.SocktProtocol.Chat3D.ReceiveHistroyCityChatMessageFormatter();
                case 95: return new MessagePack.Formatters.SocktProtocol.Chat3D.ReceivePrivateChatHistoryFormatter();
                // Formatter for the element type of the list at entry 2.
                case 96: return new MessagePack.Formatters.SocktProtocol.Chat3D.BlockChatDataFormatter();
                case 97: return new MessagePack.Formatters.SocktProtocol.Chat3D.BlockChatFormatter();
                case 98: return new MessagePack.Formatters.SocktProtocol.Chat3D.BlockUserMessageFormatter();
                // Cases 99 to 114 sit directly under the SocktProtocol namespace, one level
                // shallower than the Chat3D run before them. The formatter namespace drops a level
                // accordingly.
                case 99: return new MessagePack.Formatters.SocktProtocol.ReceiveSystemMessageFormatter();
                case 100: return new MessagePack.Formatters.SocktProtocol.SendCitizenListFormatter();
                // Formatter for the element type of the list at entry 3.
                case 101: return new MessagePack.Formatters.SocktProtocol.CitizenUserDataFormatter();
                case 102: return new MessagePack.Formatters.SocktProtocol.ReciveCitizenListFormatter();
                case 103: return new MessagePack.Formatters.SocktProtocol.CityDataFormatter();
                case 104: return new MessagePack.Formatters.SocktProtocol.ReceiveCitizenIsOnlineFormatter();
                // Formatter for the element type of the list at entry 4.
                case 105: return new MessagePack.Formatters.SocktProtocol.ZenretecConnectUserDataFormatter();
                case 106: return new MessagePack.Formatters.SocktProtocol.GetZenretecConnectUserListFormatter();
                case 107: return new MessagePack.Formatters.SocktProtocol.GetZenretecConnectUserOnlineFormatter();
                case 108: return new MessagePack.Formatters.SocktProtocol.ReceiveOtherChatMessageFormatter();
                case 109: return new MessagePack.Formatters.SocktProtocol.SendCityChatHistoryTimeFormatter();
                case 110: return new MessagePack.Formatters.SocktProtocol.ReceiveBadWordCallbackFormatter();
                // Formatter for the element type of the list at entry 5.
                case 111: return new MessagePack.Formatters.SocktProtocol.TeamInfoFormatter();
                case 112: return new MessagePack.Formatters.SocktProtocol.TeamDataFormatter();
                case 113: return new MessagePack.Formatters.SocktProtocol.GroupHistoryMsgFormatter();
                case 114: return new MessagePack.Formatters.SocktProtocol.ReadHistoryMsgsFormatter();
                // Formatter for the element type of the array at entry 67.
                case 115: return new MessagePack.Formatters.AnimalMoveProtocol.AnimalModelFormatter();
                case 116: return new MessagePack.Formatters.AnimalMoveProtocol.FoundAnimalClassFormatter();
                // Formatter for the element type of the list at entry 8.
                case 117: return new MessagePack.Formatters.AnimalMoveProtocol.AnimalMoveDataFormatter();
                case 118: return new MessagePack.Formatters.AnimalMoveProtocol.AnimalMoveListDataFormatter();
                case 119: return new MessagePack.Formatters.AnimalMoveProtocol.DealResetNpcClassFormatter();
                case 120: return new MessagePack.Formatters.AnimalMoveProtocol.ResetNpcClassFormatter();
                case 121: return new MessagePack.Formatters.AnimalMoveProtocol.CancelAnimalFormatter();
                // Cases 122 to 129 are global-namespace types, so their formatters sit directly in
                // MessagePack.Formatters.
                case 122: return new MessagePack.Formatters.AvatarDressDataFormatter();
                case 123: return new MessagePack.Formatters.AvatarDressBuyDataFormatter();
                // Formatter for the element type of list 9, which also serves as the dictionary
                // value at entry 10.
                case 124: return new MessagePack.Formatters.AvatarCustomDataFormatter();
                case 125: return new MessagePack.Formatters.AvatarBuyingDataFormatter();
                case 126: return new MessagePack.Formatters.AvatarBuyingCallbackDataFormatter();
                case 127: return new MessagePack.Formatters.BackpackGoodsDescRequestFormatter();
                // Formatter for the element type of the list at entry 11.
                case 128: return new MessagePack.Formatters.BackpackGoodsDescFormatter();
                case 129: return new MessagePack.Formatters.BackpackGoodsDescResposeFormatter();
                // Two-level namespace SocktProtocol.Balloon, mirrored in the formatter path for
                // cases 130 and 131.
                case 130: return new MessagePack.Formatters.SocktProtocol.Balloon.BalloonDataFormatter();
                case 131: return new MessagePack.Formatters.SocktProtocol.Balloon.NewOpenFormatter();
                // Formatter for the element type of list 12, which is itself the element of list
                // 13.
                case 132: return new MessagePack.Formatters.RewardBonusFormatter();
                case 133: return new MessagePack.Formatters.DailyBonusNetDataFormatter();
                case 134: return new MessagePack.Formatters.RewardBonusRequestFormatter();
                // Nested type RewardBonusResponse.RewardState. The dot becomes an underscore in
                // the formatter name, and the formatter sits in the root formatter namespace
                // because the outer type has no namespace. It backs the list at entry 14.
                case 135: return new MessagePack.Formatters.RewardBonusResponse_RewardStateFormatter();
                case 136: return new MessagePack.Formatters.RewardBonusResponseFormatter();
                // Nested type GiftBonusNetData.GiftInfo, flattened the same way as case 135. It
                // backs the list at entry 15.
                case 137: return new MessagePack.Formatters.GiftBonusNetData_GiftInfoFormatter();
                case 138: return new MessagePack.Formatters.GiftBonusNetDataFormatter();
                case 139: return new MessagePack.Formatters.GiftBonusRequestFormatter();
                case 140: return new MessagePack.Formatters.GiftBonusResponseFormatter();
                // Start of the CTFGameSpace run, cases 141 to 182. This case backs the list at
                // entry 16.
                case 141: return new MessagePack.Formatters.CTFGameSpace.CTFPlayerDataFormatter();
                case 142: return new MessagePack.Formatters.CTFGameSpace.CTFPlayerRoomDataFormatter();
                case 143: return new MessagePack.Formatters.CTFGameSpace.CTFGameModeFormatter();
                case 144: return new MessagePack.Formatters.CTFGameSpace.CTFPlayerPropsFormatter();
                case 145: return new MessagePack.Formatters.CTFGameSpace.CTFPlayerPropsDataFormatter();
                case 146: return new MessagePack.Formatters.CTFGameSpace.CTFPlayerStatusFormatter();
                case 147: return new MessagePack.Formatters.CTFGameSpace.CTFFlagResetFormatter();
                case 148: return new MessagePack.Formatters.CTFGameSpace.CTFFlagStatusFormatter();
                case 149: return new MessagePack.Formatters.CTFGameSpace.CTFRoundTimeOverFormatter();
                case 150: return new MessagePack.Formatters.CTFGameSpace.CTFVictoryOrDefeatFormatter();
                case 151: return new MessagePack.Formatters.CTFGameSpace.CTFGameOverFormatter();
                // Formatter for the element type of the list at entry 18.
                case 152: return new MessagePack.Formatters.CTFGameSpace.CTFRankingFormatter();
                case 153: return new MessagePack.Formatters.CTFGameSpace.CTFRankingDataFormatter();
                // Formatter for the element type of the list at entry 19.
                case 154: return new MessagePack.Formatters.CTFGameSpace.FightingDataFormatter();
                case 155: return new MessagePack.Formatters.CTFGameSpace.FightingDataInfoFormatter();
                case 156: return new MessagePack.Formatters.CTFGameSpace.CTFUpdateFlagFormatter();
                case 157: return new MessagePack.Formatters.CTFGameSpace.CTFPlayerPointsFormatter();
                case 158: return new MessagePack.Formatters.CTFGameSpace.CTFAttackFormatter();
                case 159: return new MessagePack.Formatters.CTFGameSpace.CTFLossHPFormatter();
                case 160: return new MessagePack.Formatters.CTFGameSpace.CTFBloodFormatter();
                case 161: return new MessagePack.Formatters.CTFGameSpace.CTFStartFormatter();
                case 162: return new MessagePack.Formatters.CTFGameSpace.CTFUserLeaveGameFormatter();
                case 163: return new MessagePack.Formatters.CTFGameSpace.CreateRoomDataFormatter();
                case 164: return new MessagePack.Formatters.CTFGameSpace.CTFUpdateDataFormatter();
                case 165: return new MessagePack.Formatters.CTFGameSpace.CTFleaveRoomDataFormatter();
                case 166: return new MessagePack.Formatters.CTFGameSpace.CTFStartReadyFormatter();
                case 167: return new MessagePack.Formatters.CTFGameSpace.CTFTeadyTimeOutFormatter();
                case 168: return new MessagePack.Formatters.CTFGameSpace.CTStartGameDataFormatter();
                case 169: return new MessagePack.Formatters.CTFGameSpace.CTStartGameCallDataFormatter();
                case 170: return new MessagePack.Formatters.CTFGameSpace.GetRankingDataFormatter();
                case 171: return new MessagePack.Formatters.CTFGameSpace.GetStartGameDataFormatter();
                case 172: return new MessagePack.Formatters.CTFGameSpace.CTFChatMessageFormatter();
                case 173: return new MessagePack.Formatters.CTFGameSpace.CTFChatMessageBackFormatter();
                case 174: return new MessagePack.Formatters.CTFGameSpace.CTFWaitingDataFormatter();
                case 175: return new MessagePack.Formatters.CTFGameSpace.CTFUpdateUdpServerFormatter();
                case 176: return new MessagePack.Formatters.CTFGameSpace.CTFGetSupplyConfigFormatter();
                // Formatter for the element type of the list at entry 20.
                case 177: return new MessagePack.Formatters.CTFGameSpace.CTFSupplyConfigFormatter();
                case 178: return new MessagePack.Formatters.CTFGameSpace.CTFSupplyDataFormatter();
                // Formatter for the element type of the list at entry 21.
                case 179: return new MessagePack.Formatters.CTFGameSpace.CTFApplyCommandFormatter();
                case 180: return new MessagePack.Formatters.CTFGameSpace.CTFGetApplyCommandFormatter();
                case 181: return new MessagePack.Formatters.CTFGameSpace.CTFCommanderSupplyFormatter();
                case 182: return new MessagePack.Formatters.CTFGameSpace.AddSupplyBuffFormatter();
                // Back in the global namespace from 183. This case backs the list at entry 23.
                case 183: return new MessagePack.Formatters.ChestRewardFormatter();
                case 184: return new MessagePack.Formatters.ChestRewardInGameInstanceFormatter();
                case 185: return new MessagePack.Formatters.TouchRequestFormatter();
                case 186: return new MessagePack.Formatters.TouchRsponseFormatter();
                // Formatter for the element type of the list at entry 24.
                case 187: return new MessagePack.Formatters.RewardDataFormatter();
                case 188: return new MessagePack.Formatters.AnsweredBackDataFormatter();
                case 189: return new MessagePack.Formatters.AnsweredDataFormatter();
                case 190: return new MessagePack.Formatters.NextLevelRewardDataFormatter();
                case 191: return new MessagePack.Formatters.NextLevelRewardBackDataFormatter();
                case 192: return new MessagePack.Formatters.VideoWatchedTimeDataFormatter();
                case 193: return new MessagePack.Formatters.VideoWatchedTimeBackDataFormatter();
                case 194: return new MessagePack.Formatters.QuestAboutQuuestionDataFormatter();
                case 195: return new MessagePack.Formatters.QuestAnsweredDataFormatter();
                case 196: return new MessagePack.Formatters.GetQuestAnswerDataFormatter();
                // QuestionData here and SocktProtocol.Quest.QuestData at 267 are different types
                // in different namespaces with different formatters. A lookup must use the exact
                // Type.
                case 197: return new MessagePack.Formatters.QuestionDataFormatter();
                case 198: return new MessagePack.Formatters.UseMachineClassFormatter();
                case 199: return new MessagePack.Formatters.UsePaintingMachineClassFormatter();
                case 200: return new MessagePack.Formatters.CheckProductStatusClassFormatter();
                // Formatter for the element type of the list at entry 25.
                case 201: return new MessagePack.Formatters.PaintingDrawingFormatter();
                case 202: return new MessagePack.Formatters.PaintingDrawingListFormatter();
                case 203: return new MessagePack.Formatters.MakeProductionClassFormatter();
                // Cases 204 to 210 are in SocktProtocol.Farm, mirrored as
                // MessagePack.Formatters.SocktProtocol.Farm.
                case 204: return new MessagePack.Formatters.SocktProtocol.Farm.FarmPlantRequestFormatter();
                case 205: return new MessagePack.Formatters.SocktProtocol.Farm.FarmRequestSoilInfomationFormatter();
                // Formatter for the element type of the list at entry 26.
                case 206: return new MessagePack.Formatters.SocktProtocol.Farm.FarmPlantReturnFormatter();
                case 207: return new MessagePack.Formatters.SocktProtocol.Farm.FarmSoilInfoCallbackFormatter();
                case 208: return new MessagePack.Formatters.SocktProtocol.Farm.FarmDestroyPlantFormatter();
                case 209: return new MessagePack.Formatters.SocktProtocol.Farm.FarmHarvestRequestFormatter();
                case 210: return new MessagePack.Formatters.SocktProtocol.Farm.FarmHarvestReturnFormatter();
                case 211: return new MessagePack.Formatters.SocktProtocol.OnlineFriendsFormatter();
                case 212: return new MessagePack.Formatters.SocktProtocol.OnlineOrOfflineFormatter();
                case 213: return new MessagePack.Formatters.SocktProtocol.FriendRequestFormatter();
                case 214: return new MessagePack.Formatters.SocktProtocol.LuaBackDoorFunctionFormatter();
                // The type name starts with a lower-case letter, and the formatter name keeps it
                // (changeVersionInformationFormatter), in line with the copy-exactly naming rule.
                case 215: return new MessagePack.Formatters.changeVersionInformationFormatter();
                case 216: return new MessagePack.Formatters.UserIDFormatter();
                // Formatter for the element type of the list at entry 27.
                case 217: return new MessagePack.Formatters.FunctionPopupDataFormatter();
                case 218: return new MessagePack.Formatters.FunctionBaseResponseFormatter();
                // Cases 219 to 233 are in MapCopySpace, and their formatters sit under
                // MessagePack.Formatters.MapCopySpace.
                case 219: return new MessagePack.Formatters.MapCopySpace.GameInstanceConfigDataFormatter();
                case 220: return new MessagePack.Formatters.MapCopySpace.GameInstanceIDFormatter();
                case 221: return new MessagePack.Formatters.MapCopySpace.GameInstanceDestoryQuestItemFormatter();
                case 222: return new MessagePack.Formatters.MapCopySpace.GameInstanceRewardFormatter();
                case 223: return new MessagePack.Formatters.MapCopySpace.GameInstanceQuestRewardDataFormatter();
                case 224: return new MessagePack.Formatters.MapCopySpace.GameInstanceQuestRewardFormatter();
                case 225: return new MessagePack.Formatters.MapCopySpace.FindQuestNPCFormatter();
                case 226: return new MessagePack.Formatters.MapCopySpace.GetQuestNPCPositionFormatter();
                case 227: return new MessagePack.Formatters.MapCopySpace.FindRecipientQuestNPCFormatter();
                // Formatter for the element type of the list at entry 29.
                case 228: return new MessagePack.Formatters.MapCopySpace.BlueprintItemDataFormatter();
                case 229: return new MessagePack.Formatters.MapCopySpace.BlueprintDataFormatter();
                case 230: return new MessagePack.Formatters.MapCopySpace.AttackHurtDataFormatter();
                case 231: return new MessagePack.Formatters.MapCopySpace.GameInstanceDoorPostionFormatter();
                case 232: return new MessagePack.Formatters.MapCopySpace.GameInstanceChestDataFormatter();
                case 233: return new MessagePack.Formatters.MapCopySpace.SendGameInstanceDropIdFormatter();
                // Formatter for the element type of the list at entry 30.
                case 234: return new MessagePack.Formatters.IDDataFormatter();
                case 235: return new MessagePack.Formatters.SendGarageHttpDataFormatter();
                case 236: return new MessagePack.Formatters.SendGarageLvHttpDataFormatter();
                case 237: return new MessagePack.Formatters.UpgradePartsFormatter();
                case 238: return new MessagePack.Formatters.PartParameterFormatter();
                case 239: return new MessagePack.Formatters.RequestUpgradePartFormatter();
                case 240: return new MessagePack.Formatters.StoreGoodTradeFormatter();
                case 241: return new MessagePack.Formatters.StoreGoodBackFormatter();
                case 242: return new MessagePack.Formatters.RequestMakeJuiceTempClassFormatter();
                case 243: return new MessagePack.Formatters.CallbackMakeJuiceTempClassFormatter();
                case 244: return new MessagePack.Formatters.GetPrivateHistoryMessageFormatter();
                case 245: return new MessagePack.Formatters.GetGroupHistoryMessageFormatter();
                case 246: return new MessagePack.Formatters.ReceivePrivateMessageFormatter();
                // Formatter for the element type of the list at entry 31.
                case 247: return new MessagePack.Formatters.UOHMessageFormatter();
                case 248: return new MessagePack.Formatters.UnreadOrHistoryMessageFormatter();
                // Formatter for the element type of the list at entry 32.
                case 249: return new MessagePack.Formatters.ItemPriceFormatter();
                case 250: return new MessagePack.Formatters.ItemWorthFormatter();
                case 251: return new MessagePack.Formatters.GlobalRankingFormatter();
                // Formatter for the element type of the list at entry 33. GlobalRanking at 251 and
                // GlobalRankings at 253 are separate types, each with its own case.
                case 252: return new MessagePack.Formatters.GlobalRankingDataFormatter();
                case 253: return new MessagePack.Formatters.GlobalRankingsFormatter();
                // Formatter for the element type of the list at entry 34.
                case 254: return new MessagePack.Formatters.UserGroupDataFormatter();
                case 255: return new MessagePack.Formatters.IdentityDataFormatter();
                // Formatter for the element type of the list at entry 35.
                case 256: return new MessagePack.Formatters.BusinessesItemDataFormatter();
                case 257: return new MessagePack.Formatters.BusinessesDataFormatter();
                case 258: return new MessagePack.Formatters.MyWorthDataFormatter();
                case 259: return new MessagePack.Formatters.TeamWorthDataFormatter();
                case 260: return new MessagePack.Formatters.NetWorthDataFormatter();
                case 261: return new MessagePack.Formatters.TotalAssetDataFormatter();
                case 262: return new MessagePack.Formatters.GRankingDataFormatter();
                case 263: return new MessagePack.Formatters.ResponseInGameClassFormatter();
                case 264: return new MessagePack.Formatters.RequestBagDataFormatter();
                case 265: return new MessagePack.Formatters.ResetQuestLineClassFormatter();
                case 266: return new MessagePack.Formatters.DialogRequstFormatter();
                // Two-level namespace SocktProtocol.Quest. Cases 267 to 269 mirror it, and case
                // 270 returns to the shallower SocktProtocol formatter namespace.
                case 267: return new MessagePack.Formatters.SocktProtocol.Quest.QuestDataFormatter();
                case 268: return new MessagePack.Formatters.SocktProtocol.Quest.UpdateQuestDataFormatter();
                case 269: return new MessagePack.Formatters.SocktProtocol.Quest.JumpQuestDataFormatter();
                case 270: return new MessagePack.Formatters.SocktProtocol.QuestChatDataFormatter();
                case 271: return new MessagePack.Formatters.SocktProtocol.FinishTaskRequestFormatter();
                case 272: return new MessagePack.Formatters.SocktProtocol.NetGetStartResFormatter();
                case 273: return new MessagePack.Formatters.SocktProtocol.QuestIDFormatter();
                case 274: return new MessagePack.Formatters.SocktProtocol.QuestCheckPointDataFormatter();
                case 275: return new MessagePack.Formatters.SocktProtocol.QuestGiveUpDataFormatter();
                case 276: return new MessagePack.Formatters.SocktProtocol.FinishRequestDataFormatter();
                case 277: return new MessagePack.Formatters.SocktProtocol.CheckPointResponseFormatter();
                // Formatter for the element type of the list at entry 36.
                case 278: return new MessagePack.Formatters.SocktProtocol.MainQuestPremiseConditionFormatter();
                case 279: return new MessagePack.Formatters.SocktProtocol.ReciveMainQuestPremiseConditionDataFormatter();
                case 280: return new MessagePack.Formatters.SocktProtocol.ReciveNewMainQuestUserStateDataFormatter();
                case 281: return new MessagePack.Formatters.QuestBranch.QuestBranchbackDataFormatter();
                // Formatter for the element type of the list at entry 37.
                case 282: return new MessagePack.Formatters.QuestBranch.BackQuestProcessFormatter();
                case 283: return new MessagePack.Formatters.QuestBranch.QuestBranchBackQuestProcesssFormatter();
                // Start of the KartingRacing run, cases 284 to 306.
                case 284: return new MessagePack.Formatters.KartingRacing.RoomBaseDataFormatter();
                case 285: return new MessagePack.Formatters.KartingRacing.RoomDataFormatter();
                case 286: return new MessagePack.Formatters.KartingRacing.RoomRefreshFormatter();
                case 287: return new MessagePack.Formatters.KartingRacing.RequestRoomListClassFormatter();
                case 288: return new MessagePack.Formatters.KartingRacing.RequestCreateRoomClassFormatter();
                // RequestJoinRoom here and RequestJoinRoomClass at 290 are two distinct keys with
                // two distinct formatters; neither resolves to the other.
                case 289: return new MessagePack.Formatters.KartingRacing.RequestJoinRoomFormatter();
                case 290: return new MessagePack.Formatters.KartingRacing.RequestJoinRoomClassFormatter();
                case 291: return new MessagePack.Formatters.KartingRacing.RequestKickoutUserClassFormatter();
                case 292: return new MessagePack.Formatters.KartingRacing.RequestSwitchVehicleDataFormatter();
                case 293: return new MessagePack.Formatters.KartingRacing.ReceiveSwitchVehicleDataFormatter();
                // Formatter for the element type of the list at entry 38.
                case 294: return new MessagePack.Formatters.KartingRacing.RaceRoomInformationFormatter();
                case 295: return new MessagePack.Formatters.KartingRacing.ResponseRoomListDataFormatter();
                case 296: return new MessagePack.Formatters.KartingRacing.ResponseRoomDataFormatter();
                // Formatter for the element type of the list at entry 39.
                case 297: return new MessagePack.Formatters.KartingRacing.TeamMenberDataFormatter();
                case 298: return new MessagePack.Formatters.KartingRacing.ResponseJoinRoomClassFormatter();
                case 299: return new MessagePack.Formatters.KartingRacing.ResponseNewUserJoinClassFormatter();
                case 300: return new MessagePack.Formatters.KartingRacing.UserLeaveRoomClassFormatter();
                case 301: return new MessagePack.Formatters.KartingRacing.UserUpdateStatusClassFormatter();
                case 302: return new MessagePack.Formatters.KartingRacing.ResponseUpdateStatusClassFormatter();
                case 303: return new MessagePack.Formatters.KartingRacing.ResponseKickoutUserClassFormatter();
                case 304: return new MessagePack.Formatters.KartingRacing.UserBeKickedClassFormatter();
                case 305: return new MessagePack.Formatters.KartingRacing.NewHostInRoomFormatter();
                case 306: return new MessagePack.Formatters.KartingRacing.UpdatePlayerStateFormatter();
                // Start of the RaceSpace run, cases 307 to 317.
                case 307: return new MessagePack.Formatters.RaceSpace.UserBasicInfoFormatter();
                case 308: return new MessagePack.Formatters.RaceSpace.SendGameStartClassFormatter();
                case 309: return new MessagePack.Formatters.RaceSpace.UserInfoFormatter();
                case 310: return new MessagePack.Formatters.RaceSpace.RequestKartingRankDataFormatter();
                // Formatter for the element type of list 40, which in turn is the element of list
                // 41. The lower-case type name is kept in the formatter name.
                case 311: return new MessagePack.Formatters.RaceSpace.kartingGradeDataFormatter();
                case 312: return new MessagePack.Formatters.RaceSpace.kartingRankDataFormatter();
                case 313: return new MessagePack.Formatters.RaceSpace.ResponseTimeOutClassFormatter();
                case 314: return new MessagePack.Formatters.RaceSpace.SendTimeOutClassFormatter();
                case 315: return new MessagePack.Formatters.RaceSpace.ResponseReadyClassFormatter();
                case 316: return new MessagePack.Formatters.RaceSpace.SendReadyClassFormatter();
                case 317: return new MessagePack.Formatters.RaceSpace.RaceConfigClassFormatter();
                case 318: return new MessagePack.Formatters.RankingRequestDataFormatter();
                // Formatter for the element type of the list at entry 42. It is the
                // global-namespace RankingData, distinct from the CTFGameSpace and racing ranking
                // types elsewhere in the table.
                case 319: return new MessagePack.Formatters.RankingDataFormatter();
                case 320: return new MessagePack.Formatters.RankingReceiveDataFormatter();
                // Formatter for the element type of the list at entry 43.
                case 321: return new MessagePack.Formatters.ReputationRangkingBarFormatter();
                case 322: return new MessagePack.Formatters.AcceptDonationsRankDataFormatter();
                case 323: return new MessagePack.Formatters.GetEndPointClassFormatter();
                case 324: return new MessagePack.Formatters.LapTimeCounterFormatter();
                case 325: return new MessagePack.Formatters.GameSettingDataFormatter();
                case 326: return new MessagePack.Formatters.SendSettingDataFormatter();
                case 327: return new MessagePack.Formatters.ShareRequestFormatter();
                // ShareRequest1 is a separate type from ShareRequest at 327, and each has its own
                // formatter.
                case 328: return new MessagePack.Formatters.ShareRequest1Formatter();
                case 329: return new MessagePack.Formatters.SharadataInfoFormatter();
                case 330: return new MessagePack.Formatters.StoryRequestFormatter();
                case 331: return new MessagePack.Formatters.TradeMessageFormatter();
                // Formatter for the element type of the list at entry 44.
                case 332: return new MessagePack.Formatters.TradeItemDataFormatter();
                case 333: return new MessagePack.Formatters.TradeUpdateArrayFormatter();
                case 334: return new MessagePack.Formatters.TradeUpdateMessageFormatter();
                // Start of the SocktProtocol.TrivialProtocol run, cases 335 to 365.
                case 335: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.ChallengeIdAndTypeClassFormatter();
                case 336: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.RequestStartNewGameClassFormatter();
                case 337: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.RequestChallengeIdClassFormatter();
                case 338: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.RequestStartCallbackClassFormatter();
                case 339: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.AnswerQuestionClassFormatter();
                // Formatter for the element type of the list at entry 46.
                case 340: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.QuestionFormatter();
                case 341: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.MeleeChallengeClassFormatter();
                case 342: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.TeamChallengeClassFormatter();
                case 343: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.GetLastTeamChallengeCallbackClassFormatter();
                // Formatter for the element type of the list at entry 45.
                case 344: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.RankingUserDataFormatter();
                case 345: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.RankingListDataFormatter();
                case 346: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.RequestJoinMeleeClassFormatter();
                case 347: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.JoinCallbackClassFormatter();
                case 348: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.ReceiveMeleeClassFormatter();
                case 349: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.CheckMeleeTimeIsUpCallbackClassFormatter();
                case 350: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.CheckTimeOutFormatter();
                case 351: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.CheckTimeOutCallbackFormatter();
                case 352: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.StartTeamTempClassFormatter();
                case 353: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.NewUserJoinTeamClassFormatter();
                case 354: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.CheckTimeIsUpCallbackClassFormatter();
                case 355: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.AcceptOrRefuseTempClassFormatter();
                case 356: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.SponsorTeamChallengeClassFormatter();
                case 357: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.SponsorTeamCallbackDataFormatter();
                case 358: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.ChallengeYourTeamTempClassFormatter();
                case 359: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.AcceptChallengeTempClassFormatter();
                case 360: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.QuestionListTempClassFormatter();
                case 361: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.GetAQuestionClassFormatter();
                case 362: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.AnswerInfoTempClassFormatter();
                // Formatter for the element type of the list at entry 47.
                case 363: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.IngegralClassFormatter();
                case 364: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.MeleeRankClassFormatter();
                case 365: return new MessagePack.Formatters.SocktProtocol.TrivialProtocol.StartChallengeCallbackClassFormatter();
                // Cases 366 to 368 are in SocktProtocol.User, after which the table returns to
                // global-namespace types.
                case 366: return new MessagePack.Formatters.SocktProtocol.User.NetworkErrorFormatter();
                case 367: return new MessagePack.Formatters.SocktProtocol.User.LoginFormatter();
                case 368: return new MessagePack.Formatters.SocktProtocol.User.LoginCBFormatter();
                case 369: return new MessagePack.Formatters.SendCarPartScoresDataFormatter();
                case 370: return new MessagePack.Formatters.RequestRacePlayerCountFormatter();
                // A lower-case type name kept verbatim in the formatter name.
                case 371: return new MessagePack.Formatters.singleRacingRequestFormatter();
                case 372: return new MessagePack.Formatters.CarEffectInfoFormatter();
                case 373: return new MessagePack.Formatters.CarParamRequstFormatter();
                case 374: return new MessagePack.Formatters.PersonDetailDataFormatter();
                case 375: return new MessagePack.Formatters.PersonDetailSendDataFormatter();
                // Formatter for the element type of the list at entry 48.
                case 376: return new MessagePack.Formatters.BufferInfoFormatter();
                case 377: return new MessagePack.Formatters.BufferListDataFormatter();
                case 378: return new MessagePack.Formatters.BufferRequestFormatter();
                case 379: return new MessagePack.Formatters.BufferAddRequestFormatter();
                case 380: return new MessagePack.Formatters.BufferAddRequestCTFFormatter();
                case 381: return new MessagePack.Formatters.BufferNextFormatter();
                case 382: return new MessagePack.Formatters.BufferEndRequestFormatter();
                case 383: return new MessagePack.Formatters.BuffCreateRequestFormatter();
                case 384: return new MessagePack.Formatters.ZenretecPlayLogFormatter();
                case 385: return new MessagePack.Formatters.ZenretecPlayDTOFormatter();
                case 386: return new MessagePack.Formatters.ZenretecPlayStatusInfoFormatter();
                case 387: return new MessagePack.Formatters.ZenretecPlayGetGameStatusFormatter();
                // Formatter for the element type of the list at entry 50.
                case 388: return new MessagePack.Formatters.AnsweringSystem.AnsweriItemDataFormatter();
                // Formatter for the element type of the list at entry 51.
                case 389: return new MessagePack.Formatters.AnsweringSystem.QuestionDataPoolFormatter();
                case 390: return new MessagePack.Formatters.AnsweringSystem.QuestionDataPoolListFormatter();
                case 391: return new MessagePack.Formatters.AnsweringSystem.QuestionIdDATAPoolFormatter();
                case 392: return new MessagePack.Formatters.AnsweringSystem.QuestionGetBuffDataFormatter();
                case 393: return new MessagePack.Formatters.AnsweringSystem.AnswerStateDataFormatter();
                // Start of the HomeGarden cases. That run is interrupted at 412 and 413 by two
                // WcWorldChunk types and resumes at 414.
                case 394: return new MessagePack.Formatters.HomeGarden.GameInstanceHomeGardenConfigDataFormatter();
                // Formatter for the element type of the list at entry 53.
                case 395: return new MessagePack.Formatters.HomeGarden.GameInstanceHomeGardenAreaConfigDataFormatter();
                // Formatter for the element type of the list at entry 52.
                case 396: return new MessagePack.Formatters.HomeGarden.GameInstanceHomeGardenBlueprintConfigDataFormatter();
                case 397: return new MessagePack.Formatters.HomeGarden.GameInstanceHomeGardenAreaBlueprintDataFormatter();
                case 398: return new MessagePack.Formatters.HomeGarden.UpdataBlueprintDataStateFormServerFormatter();
                case 399: return new MessagePack.Formatters.HomeGarden.UpdateGardenAreaStateFormServerFormatter();
                case 400: return new MessagePack.Formatters.HomeGarden.OnReceiveUpdataBlueprintDataStateFormServerFormatter();
                case 401: return new MessagePack.Formatters.HomeGarden.UpdataBlueprintDataFromServerFormatter();
                case 402: return new MessagePack.Formatters.HomeGarden.GetBlueprintConfigFromServerFormatter();
                case 403: return new MessagePack.Formatters.HomeGarden.GetBlueprintConfigFromServerByGardenIdFormatter();
                case 404: return new MessagePack.Formatters.HomeGarden.GetBlueprintConfigFromServerByBlueprintIdsFormatter();
                case 405: return new MessagePack.Formatters.HomeGarden.GetHomeGardenIDFormatter();
                case 406: return new MessagePack.Formatters.HomeGarden.GetHomeGardenInfoFormatter();
                case 407: return new MessagePack.Formatters.HomeGarden.GetMapDataFromServerFormatter();
                case 408: return new MessagePack.Formatters.HomeGarden.UpdateMapBlocksFromServerFormatter();
                case 409: return new MessagePack.Formatters.HomeGarden.GetAreaConfingDataFromServerFormatter();
                case 410: return new MessagePack.Formatters.HomeGarden.GetAreaConfigFromServerFormatter();
                case 411: return new MessagePack.Formatters.HomeGarden.GetHomeGardenMapDataFormatter();
                // Formatter for the element type of the array at entry 54. It sits inside the
                // HomeGarden run even though its namespace differs, so index order is no guide to
                // namespace.
                case 412: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.ModelDataFormatter();
                // Formatter for the element type of the array at entry 55.
                case 413: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.MapDataFormatter();
                case 414: return new MessagePack.Formatters.HomeGarden.GetGardenMapDataFromServerFormatter();
                case 415: return new MessagePack.Formatters.HomeGarden.HomeGardenEditBlocksFormatter();
                // Cases 416 to 418 are global-namespace types placed between two SocktProtocol
                // runs.
                case 416: return new MessagePack.Formatters.CmdFormatter();
                case 417: return new MessagePack.Formatters.IDCmdFormatter();
                case 418: return new MessagePack.Formatters.UserCmdFormatter();
                // Start of the WcAttack run, cases 419 to 426.
                case 419: return new MessagePack.Formatters.SocktProtocol.WcAttack.AttackFormatter();
                case 420: return new MessagePack.Formatters.SocktProtocol.WcAttack.HurtFormatter();
                case 421: return new MessagePack.Formatters.SocktProtocol.WcAttack.DebuffHurtFormatter();
                case 422: return new MessagePack.Formatters.SocktProtocol.WcAttack.UseSkillFormatter();
                case 423: return new MessagePack.Formatters.SocktProtocol.WcAttack.LossFormatter();
                case 424: return new MessagePack.Formatters.SocktProtocol.WcAttack.AttackMessageFormatter();
                case 425: return new MessagePack.Formatters.SocktProtocol.WcAttack.LoseHatreFormatter();
                // The type is named NPC inside WcAttack. Its formatter is found only through that
                // namespace path, so the fully qualified name in this case matters.
                case 426: return new MessagePack.Formatters.SocktProtocol.WcAttack.NPCFormatter();
                case 427: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.GetUpgradeableBuildingsFormatter();
                // Formatter for the element type of the list at entry 56.
                case 428: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.BuildingProgressFormatter();
                case 429: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.UpgradeableBuildingsFormatter();
                case 430: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.DonateCoinsFormatter();
                case 431: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.DonateCoinsResultFormatter();
                case 432: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.BuildingUpgradeFormatter();
                case 433: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.TestUpgradeFormatter();
                case 434: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.BuildingUpgradeInsideFormatter();
                case 435: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.BuildingUpgradeEndFormatter();
                case 436: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.UpgradeMessageFormatter();
                case 437: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.RequestUpgradeInfoFormatter();
                case 438: return new MessagePack.Formatters.SocktProtocol.WcBuildingUpgrade.UpgradeInfoFormatter();
                // Formatter for the element type of the list at entry 57.
                case 439: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.PirateRewardDateFormatter();
                case 440: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.PirateDateFormatter();
                case 441: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.PiratePositionDateFormatter();
                case 442: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.WcCatchPiratesDateFormatter();
                case 443: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.GameInstancePirateRewardDataFormatter();
                case 444: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.WcSendCatchPirateIdFormatter();
                // Formatter for the element type of the list at entry 58.
                case 445: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.CatchPiratesDamageValueFormatter();
                // Formatter for the element type of the list at entry 59.
                case 446: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.ReceiveCatchPiratesMessageFormatter();
                case 447: return new MessagePack.Formatters.SocktProtocol.WcCatchPirates.ReceiveCatchPiratesRewardFormatter();
                case 448: return new MessagePack.Formatters.SocktProtocol.WcControlObject.UseObjectFormatter();
                case 449: return new MessagePack.Formatters.SocktProtocol.WcControlObject.AvailableFormatter();
                case 450: return new MessagePack.Formatters.SocktProtocol.WcControlObject.UpdatePosFormatter();
                case 451: return new MessagePack.Formatters.SocktProtocol.WcControlObject.LeaveObjectFormatter();
                case 452: return new MessagePack.Formatters.SocktProtocol.WcItemProcess.RequestUseItemFormatter();
                case 453: return new MessagePack.Formatters.SocktProtocol.WcItemProcess.CODEFormatter();
                case 454: return new MessagePack.Formatters.SocktProtocol.WcItemProcess.ReceiveUseItemFormatter();
                // Formatter for the element type of the list at entry 60.
                case 455: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.MobileNPCDistributionFormatter();
                case 456: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.RequestCreateNPCFormatter();
                // Formatter for the element type of the list at entry 61.
                case 457: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.CreateNPCFormatter();
                case 458: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.AgreeCreateNPCFormatter();
                // There are two types named Movement, one in WcNpcControl here and one in
                // WcUserPos at 487. Two classes called MovementFormatter exist in different
                // namespaces, and only the full path in each case keeps them apart.
                case 459: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.MovementFormatter();
                case 460: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.ReviveNPCFormatter();
                case 461: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.RequestCancelControlClassFormatter();
                case 462: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.RequestNPCInfoFormatter();
                case 463: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.GetNPCInfoFormatter();
                case 464: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.ReceiveANpcControlClassFormatter();
                case 465: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.ForbiddenUploadFormatter();
                case 466: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.KillNpcFormatter();
                case 467: return new MessagePack.Formatters.SocktProtocol.WcNpcControl.BackNPCPositionFormatter();
                case 468: return new MessagePack.Formatters.SocktProtocol.WcNpcRevenue.WcNpcRevenueAllocationDataFormatter();
                case 469: return new MessagePack.Formatters.SocktProtocol.WcNpcRevenue.WcNpcRevenueReadDataFormatter();
                // Formatter for the element type of the list at entry 62.
                case 470: return new MessagePack.Formatters.SocktProtocol.RacingRankingDataFormatter();
                case 471: return new MessagePack.Formatters.SocktProtocol.ReceiveRacingRankingDataFormatter();
                // Formatter for the element type of the list at entry 63.
                case 472: return new MessagePack.Formatters.SocktProtocol.RacingRewardsFormatter();
                case 473: return new MessagePack.Formatters.SocktProtocol.ReceiveRacingRewardsDataFormatter();
                case 474: return new MessagePack.Formatters.SocktProtocol.WcUserGet.RequsetCollectFormatter();
                case 475: return new MessagePack.Formatters.SocktProtocol.WcUserGet.ReceiveCollectFormatter();
                // ReceiveUnreadSpoil also exists in WcWorldSystemMessage at 534. The two are
                // separate keys with separate formatters selected by namespace.
                case 476: return new MessagePack.Formatters.SocktProtocol.WcUserGet.ReceiveUnreadSpoilFormatter();
                case 477: return new MessagePack.Formatters.SocktProtocol.WcUserGet.UserNickNameFormatter();
                case 478: return new MessagePack.Formatters.SocktProtocol.WcUserGet.GetSearchUserInfoDataFormatter();
                // The underscore here is part of the type name itself, not a nesting separator as
                // in case 135. The formatter name alone cannot tell the two forms apart; the table
                // key can.
                case 479: return new MessagePack.Formatters.SocktProtocol.WcUserLevel.LevelData_RequestFormatter();
                case 480: return new MessagePack.Formatters.SocktProtocol.WcUserLevel.LevelData_ReceiveFormatter();
                case 481: return new MessagePack.Formatters.SocktProtocol.WcUserLevel.UpdateExpFormatter();
                case 482: return new MessagePack.Formatters.SocktProtocol.WcUserPos.JoinFormatter();
                case 483: return new MessagePack.Formatters.SocktProtocol.WcUserPos.RequestEnterRoomFormatter();
                case 484: return new MessagePack.Formatters.SocktProtocol.WcUserPos.JoinedFormatter();
                case 485: return new MessagePack.Formatters.SocktProtocol.WcUserPos.LeaveFormatter();
                case 486: return new MessagePack.Formatters.SocktProtocol.WcUserPos.LeavePosFormatter();
                // The WcUserPos Movement type, distinct from the WcNpcControl one at 459.
                case 487: return new MessagePack.Formatters.SocktProtocol.WcUserPos.MovementFormatter();
                // Formatter for the element type of the array at entry 64.
                case 488: return new MessagePack.Formatters.SocktProtocol.WcUserPos.MoveDataFormatter();
                case 489: return new MessagePack.Formatters.SocktProtocol.WcUserPos.RequestUsersInRoomFormatter();
                case 490: return new MessagePack.Formatters.SocktProtocol.WcUserPos.ReceiveUsersInRoomFormatter();
                case 491: return new MessagePack.Formatters.SocktProtocol.WcUserPos.ResetPosFormatter();
                case 492: return new MessagePack.Formatters.SocktProtocol.WcUserPos.NewVillageFormatter();
                case 493: return new MessagePack.Formatters.SocktProtocol.WcUserPos.GetObjectsPosFormatter();
                // Formatter for the element type of the list at entry 65.
                case 494: return new MessagePack.Formatters.SocktProtocol.WcUserPos.ObjectPositonDataFormatter();
                case 495: return new MessagePack.Formatters.SocktProtocol.WcUserPos.ObjectsPosFormatter();
                case 496: return new MessagePack.Formatters.SocktProtocol.WcUserProfile.UserAvatarFormatter();
                case 497: return new MessagePack.Formatters.SocktProtocol.WcUserProfile.UserCareerDataFormatter();
                case 498: return new MessagePack.Formatters.SocktProtocol.WcUserProfile.SetUserCareerDataFormatter();
                case 499: return new MessagePack.Formatters.SocktProtocol.WcUserProfile.BackUserCareerDataFormatter();
                case 500: return new MessagePack.Formatters.SocktProtocol.WcUserProps.SetPropFormatter();
                case 501: return new MessagePack.Formatters.SocktProtocol.WcUserProps.UsePropFormatter();
                case 502: return new MessagePack.Formatters.SocktProtocol.WcUserProps.TakeFoodFormatter();
                case 503: return new MessagePack.Formatters.SocktProtocol.WcUserProps.StopTakeFoodFormatter();
                case 504: return new MessagePack.Formatters.SocktProtocol.WcUserProps.AddEnergyCSFormatter();
                case 505: return new MessagePack.Formatters.SocktProtocol.WcUserProps.AddEnergySCFormatter();
                case 506: return new MessagePack.Formatters.SocktProtocol.WcVendor.ExistStallFormatter();
                // Another underscore that belongs to the type name, so ExistStall_01 and
                // ExistStall at 506 are two types with two formatters.
                case 507: return new MessagePack.Formatters.SocktProtocol.WcVendor.ExistStall_01Formatter();
                case 508: return new MessagePack.Formatters.SocktProtocol.WcVendor.RequestCreateStallFormatter();
                case 509: return new MessagePack.Formatters.SocktProtocol.WcVendor.CreateStallFormatter();
                case 510: return new MessagePack.Formatters.SocktProtocol.WcVendor.RemoveStallFormatter();
                case 511: return new MessagePack.Formatters.SocktProtocol.WcVendor.RequestStallStocksFormatter();
                case 512: return new MessagePack.Formatters.SocktProtocol.WcVendor.StallStocksFormatter();
                case 513: return new MessagePack.Formatters.SocktProtocol.WcVendor.RequestUpdateStallStocksFormatter();
                case 514: return new MessagePack.Formatters.SocktProtocol.WcVendor.UpdateStallStocksFormatter();
                case 515: return new MessagePack.Formatters.SocktProtocol.WcVendor.RequestBuyFormatter();
                case 516: return new MessagePack.Formatters.SocktProtocol.WcVendor.TradingResultFormatter();
                case 517: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.SetBlocksFormatter();
                case 518: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.EditBlocksFormatter();
                case 519: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.RequestMapDataFormatter();
                case 520: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.NetMapDataFormatter();
                case 521: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.ModelPosFormatter();
                case 522: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.RequestUserInChunkFormatter();
                case 523: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.RequestMovableModelsFormatter();
                case 524: return new MessagePack.Formatters.SocktProtocol.WcWorldChunk.MovableModelsFormatter();
                case 525: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.RequestModelFormatter();
                case 526: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.ReceiveModelFormatter();
                case 527: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.RequestLoadModelsFormatter();
                case 528: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.ReceiveLoadModelsFormatter();
                case 529: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.SearchModelFormatter();
                case 530: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.SearchPrimaryModelFormatter();
                case 531: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.BesideModelFormatter();
                case 532: return new MessagePack.Formatters.SocktProtocol.WcWorldModel.SearchCityNameFormatter();
                case 533: return new MessagePack.Formatters.SocktProtocol.WcWorldSystemMessage.RequestUnreadSpoilFormatter();
                // The second ReceiveUnreadSpoil, in WcWorldSystemMessage, distinct from the
                // WcUserGet one at 476.
                case 534: return new MessagePack.Formatters.SocktProtocol.WcWorldSystemMessage.ReceiveUnreadSpoilFormatter();
                // Highest index. The table's capacity of 536 is this index plus one, so a new
                // entry would push the count past the initial size.
                case 535: return new MessagePack.Formatters.FenbeNex.BagItemDataFormatter();
                // Reached only if the table holds an index with no case. With every index from 0
                // to 535 covered, this arm returns null just like the not-found branch, and a
                // caller cannot tell the two outcomes apart.
                default: return null;
            }
        }
    }
}
