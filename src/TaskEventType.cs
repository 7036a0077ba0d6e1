public enum TaskEventType
{
    /// <summary>
    /// The values are implicit from 0 in declaration order. Inserting a member shifts the value of
    /// every later event. The TASK-numbered members are grouped by the number in their name, not by
    /// their value.
    /// </summary>
    TASK4_SHOWUNFINISHED_WOKRBENCH,
    TASK4_SHOWFINISHED_WOKRBENCH,
    FIND_WORKBREANCH,
    FIND_WORKBREANCH_FINISHED,
    REPAIR_WORKBREANCH,
    START_WORKBENCH,
    SET_BEDROOM_ENTER_STATE,
    UPDATE_TASK_PROCESS,
    ON_CLICK_CURRENT_TASK,
    ON_TASK_BEGIN,
    ON_QUIT_BEDROOM,
    ON_BEDROOM_DARK,
    PLAY_3DPRINTER_SHOW,
    PLAY_3DPRINTER_END,
    LEAVE_BEDROOM,
    SHOW_3D_PRINTER,
    TASK9_CLICK_ACTIONLIST,
    TASK10_OPEN_GIFT,
    TASK10_OPEN_GIFT_ANAIN,
    TASK10_CLICK_GIFTBTN,
    TASK10_CLICK_REST,
    TASK10_CLICK_GIFCONTENT,
    TASK10_CLICK_GIFCONTENT_OVER,
    TASK11_CLICK_BACKPACK,
    TASK11_CLICK_BACKPACK_TAB,
    TASK11_DRAG_BACKPACK_ITEM,
    TASK11_CLICK_REST,
    TASK11_DOING,
    TASK11_DOING_MENU,
    /// <summary>
    /// TASK_REST_CLICK follows the numbered task groups in value order, as does REMOVE_FOOT_STEP.
    /// </summary>
    TASK_REST_CLICK,
    REMOVE_FOOT_STEP
}
