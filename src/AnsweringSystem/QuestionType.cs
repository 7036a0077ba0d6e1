/*
 * Marks a question as multiple choice (0) or fill-in-the-blank (1).
 */
namespace AnsweringSystem
{

    public enum QuestionType
    {
        ChoiceQuestion = 0,//选择题
        FillBlankQuestion = 1//填空题
    }


}
