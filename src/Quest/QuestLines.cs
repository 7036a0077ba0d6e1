/*
 * Declares the quest lines as empty subclasses of QuestLineBase, each passing itself as T, so
 * QuestLineBase<T>.instance holds one object of that exact class. None of them calls AddEvent, so
 * Regist on any of them walks an empty table and adds no listener. Dispose still removes every
 * listener that EventDispatcher holds for that object.
 */
namespace Quest
{
    // The quest lines that TaskManager registers and disposes; they count no event of their own yet.
    public class QuestChat : QuestLineBase<QuestChat>
    {
    }

    /// <summary>
    /// A line added here must keep a public parameterless constructor, because the new() constraint
    /// on T requires one; the implicit constructor of an empty class meets it.
    /// </summary>
    public class QuestBuyItem : QuestLineBase<QuestBuyItem>
    {
    }

    public class QuestSellItem : QuestLineBase<QuestSellItem>
    {
    }

    public class QuestPlantSeed : QuestLineBase<QuestPlantSeed>
    {
    }

    public class QuestMakeJuice : QuestLineBase<QuestMakeJuice>
    {
    }

    public class QuestHarvestSeed : QuestLineBase<QuestHarvestSeed>
    {
    }

    /// <summary>
    /// Statics of QuestLineBase&lt;T&gt; exist once per closed type, so
    /// QuestGameInstanceDigMine.instance and QuestDigMineInWorld.instance are separate objects.
    /// </summary>
    public class QuestGameInstanceDigMine : QuestLineBase<QuestGameInstanceDigMine>
    {
    }

    public class QuestGameInstanceCatchPirates : QuestLineBase<QuestGameInstanceCatchPirates>
    {
    }

    public class QuestNewNPCDialog : QuestLineBase<QuestNewNPCDialog>
    {
    }

    public class QuestFinishOtherQuest : QuestLineBase<QuestFinishOtherQuest>
    {
    }

    public class QuestCheckPlayerLevel : QuestLineBase<QuestCheckPlayerLevel>
    {
    }

    public class QuestPutItemIntoNPCChest : QuestLineBase<QuestPutItemIntoNPCChest>
    {
    }

    public class QuestGameInstanceBlueprint : QuestLineBase<QuestGameInstanceBlueprint>
    {
    }

    public class QuestBRGame : QuestLineBase<QuestBRGame>
    {
    }

    public class QuestMakeItemInFactory : QuestLineBase<QuestMakeItemInFactory>
    {
    }

    public class QuestGetOtherItem : QuestLineBase<QuestGetOtherItem>
    {
    }

    public class QuestOpenDubaiDonatePlane : QuestLineBase<QuestOpenDubaiDonatePlane>
    {
    }

    public class QuestCatchPiratesInWorld : QuestLineBase<QuestCatchPiratesInWorld>
    {
    }

    public class QuestDigMineInWorld : QuestLineBase<QuestDigMineInWorld>
    {
    }

    public class QuestCheckAccpetNewQuest : QuestLineBase<QuestCheckAccpetNewQuest>
    {
    }

    public class QuestFriend : QuestLineBase<QuestFriend>
    {
    }
}
