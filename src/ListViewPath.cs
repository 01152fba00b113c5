using System;
using System.Windows.Forms;
using System.IO;

namespace Net98Explore
{
    /// <summary>
    /// List entry whose icon, type, size and date all come from its path.
    /// </summary>
    public class ListViewPath : ListViewItem
    {
        String path;
        int specialicon=-1;
        public ListViewPath() { }
        public ListViewPath(String s) { base.Text = s; }

        public void RemoveSpecialIcon() { specialicon = -1; }
        public void SetSpecialIcon(int icon) { specialicon = icon; }

        public String GetPath() { return path; }
        public void SetPath(String s) { // Whenever we set or change the path of this item, we should change the item icon to reflect its mimetype

            // Assigned first because IsDirectory reads this field. A special icon takes precedence
            // over the directory and extension checks.
            path = s;

            if (specialicon != -1) { this.ImageIndex = this.specialicon; return; }
            // Directories always get image index 4, whatever their name.
            if (IsDirectory()) { this.ImageIndex = 4; return; }

            String ext = System.IO.Path.GetExtension(s).ToLower();

            int i = FindExtensionIndex(GetMimeTable(), ext);

            // Extensions not in the table fall back to image index 0.
            if (i == -1) { this.ImageIndex = 0; return; }
            this.ImageIndex = i;
        }

        public static String[] GetMimeTable() {
            // Each slot's position is the image index it selects, so the empty slots hold their
            // indices open. Within a slot, extensions are separated by ';'.
            String[] mimetable = { "", "", ".rtf;", ".exe;.bat", "", "", ".txt;" };
            return mimetable;
        }

        public static String GetType(String ext) {
            String[] types = new String[10];
            String[] desc  = new String[10];
            types[0] = ".txt"; desc[0] = "Text file";
            types[1] = ".exe"; desc[1] = "Executable file";
            int i = 0;
            bool found=false;
            foreach (String s in types) {
                if (s == ext) { found = true; break; }
                i++;
            }
            // Matching is exact and case-sensitive; ".log" gives ".log File".
            if (found == false) { return ext+" File"; }
            return desc[i];
        }

        /// <summary>
        /// Returns the first slot with a part equal to ext. An empty ext, for a file with no
        /// extension, matches slot 0.
        /// </summary>
        public static int FindExtensionIndex(String[] mimetable, String ext) {
            int result = -1; bool found = false;
            int slot = 0;
            foreach (String s in mimetable) {
                foreach (String part in s.Split(';')) {
                    if (part == ext) { result = slot; found = true; break; } 
                }
                if (found) { break; }
                slot++;
            }
            return result;
        }

        public String GetFType() {
            if (IsDirectory()) { return "File Folder"; }
            // The extension without its dot, so "a.txt" gives "txt".
            return new FileInfo(path).Extension.Replace(".","");
        }

        public long GetSize() {
            // Reports -1 so folders come before any file, even an empty one, in an ascending size
            // sort.
            if (this.IsDirectory()) { return -1; }
            FileInfo f = new FileInfo(path);
            // A file deleted since it was listed has no size to read; it counts as empty.
            if (!f.Exists) { return 0; }
            return f.Length;
        }
        public bool IsDirectory() { return Directory.Exists(path); }
        public DateTime GetModified() {
            // The smallest tick value, so folders sort as the oldest entries.
            if (this.IsDirectory()) { return new DateTime(1); }
            FileInfo f = new FileInfo(path);
            return f.LastWriteTime;
        }

    }
}
