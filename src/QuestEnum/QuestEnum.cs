// The namespace of the quest enums that QuestBranchProcessPanel imports; the enums it holds
// (QuestKind, QuestLineType) are global, where the other files use them.
namespace QuestEnum
{
}
