using System;
using System.Collections.Generic;
using UnityEngine;

namespace MapEditorSpace
{
    public enum ModifyType
    {
        move,
        rotate
    }

    /// <summary>
    /// One move or rotate edit; offset applies to move and rotateAngle to rotate.
    /// </summary>
    [Serializable]
    public class ModifyRecord
    {
        public GameObject selected;
        public List<GameObject> deps;
        public ModifyType type;
        public Vector3 offset;
        public float rotateAngle;

        /// <summary>
        /// Runs only when the collector finalizes the record; it drops its reference to deps and
        /// leaves the list intact for any other holder.
        /// </summary>
        ~ModifyRecord()
        {
            selected = null;
            if (deps != null)
            {
                deps = null;
            }
        }
    }
}
