/*
 * Holds one subtitle cue: its index, start time, end time and text, each exposed as a get/set
 * property over a private field with no checks.
 */
namespace RalteDex
{
    public class ZenretecSrtModel
    {
        private int beginTime;
        private int endTime;
        private string srtContent;
        private int index;

        public int BeginTime
        {
            get { return beginTime; }
            set { beginTime = value; }
        }

        public int EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public string SrtContent
        {
            get { return srtContent; }
            set { srtContent = value; }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }
}
