/*
 * Bundles a fixed command string with a maximum index and an integer list, which the constructor
 * stores by reference.
 */
using System.Collections.Generic;
namespace MapEditorSpace
{
    public class TestData
    {
        public string cmd;
        public int maxIndex;
        public List<int> data;

        public TestData(int index,List<int> data)
        {
            cmd = "WcModel.addModelLog";
            maxIndex = index;
            this.data = data;
        }
    }
}
