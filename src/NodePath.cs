/*
 * A tree node holding a path, a populated flag that starts false and an icon override where -1
 * means none; Refresh only clears the flag.
 */
using System;
using System.Windows.Forms;

namespace Net98Explore
{
    public class NodePath : TreeNode
    {
        String path;
        bool isPopulated;
        int specialIcon= -1;

        public NodePath() { }
        public NodePath(string str) { base.Text = str; }

        public void SetSpecialIcon(int i) { specialIcon = i; }
        public void ClearSpecialIcon() { specialIcon = -1; }
        public int GetSpecialIcon() { return specialIcon; }

        public String GetPath() { return path; }
        /// <summary>
        /// Only stores the path and picks no icon.
        /// </summary>
        public void SetPath(String s) { path = s;}
        public void SetPopulated() { isPopulated = true; }
        public bool IsPopulated() { return isPopulated; }
        public void Refresh() { isPopulated = false; }
    }
}
