/*
 * Shows the subfolders, and in FilesAndFolders mode the files, of one folder in an owner-drawn
 * list, each row with its shell icon. Setting BrowseFolder resolves the path to an existing folder
 * or its parent and then rebuilds the rows through UpdateList. Each row is a FileBrowserItem whose
 * constructor asks IconExtractor for a small icon through shell32. Because the list is
 * owner-drawn, the DrawItem handler paints each row through the item's own Paint method, and a
 * selection raises OnSelection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace Imaging.Reports
{
    /// <summary>
    /// Hosts a single ListView docked to fill the control, so the list always takes the control's
    /// full size.
    /// </summary>
    public class FileBrowserControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ListView listView;
        /// <summary>
        /// UpdateList adds files only when this is FilesAndFolders; any other value lists folders
        /// alone.
        /// </summary>
        FileBrowserMode _BrowseMode = FileBrowserMode.FilesAndFolders;
        /// <summary>
        /// An empty string means no folder, and UpdateList then leaves the list empty.
        /// </summary>
        string _CurrentFolderPath = "";

        public event FileBrowserSelection OnSelection;

        public FileBrowserControl()
        {
            InitializeComponent();

            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);
        }

        public string BrowseFolder
        {
            get { return _CurrentFolderPath; }
            set
            {
                _CurrentFolderPath = value;

                // A path that is not a folder falls back to its parent. For example, setting
                // C:\Data\a.txt shows C:\Data if that folder exists. If the parent is missing too,
                // the path becomes empty and the list is cleared.
                if (!Directory.Exists(_CurrentFolderPath))
                {
                    _CurrentFolderPath = Path.GetDirectoryName(_CurrentFolderPath);
                    if (!Directory.Exists(_CurrentFolderPath))
                    {
                        _CurrentFolderPath = "";
                    }
                }
                // The list is rebuilt on every set, even when the value is unchanged.
                this.UpdateList();
            }
        }

        public string SelectedItem
        {
            get
            {
                return "";
            }
        }

        public bool SelectedIsFile
        {
            get { return false; }
        }

        public bool SelectedIsFolder
        {
            get { return false; }
        }

        /// <summary>
        /// Clearing first means an empty or missing folder leaves no old rows. Folders are added
        /// before files, and each group keeps the order the file system returns.
        /// </summary>
        private void UpdateList()
        {
            listView.Items.Clear();

            // Existence is checked again on every rebuild, not only when BrowseFolder is set.
            if (_CurrentFolderPath != "" && Directory.Exists(_CurrentFolderPath))
            {
                foreach (string path in Directory.GetDirectories(_CurrentFolderPath))
                {
                    FileBrowserItem dirItem = new FileBrowserItem(path, true);
                    listView.Items.Add(dirItem);
                }
                if (_BrowseMode == FileBrowserMode.FilesAndFolders)
                {
                    foreach (string path in Directory.GetFiles(_CurrentFolderPath))
                    {
                        FileBrowserItem dirItem = new FileBrowserItem(path, true);
                        listView.Items.Add(dirItem);
                    }
                }
            }
        }

        /// <summary>
        /// This handler is required because OwnerDraw is set in InitializeComponent; without it no
        /// row is painted. The cast assumes every row was added by UpdateList.
        /// </summary>
        void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            ((FileBrowserItem)e.Item).Paint(e);
        }

        void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event fires only when there is a subscriber and at least one row is selected, so
            // clearing the selection raises nothing.
            if (OnSelection != null)
            {
                if (listView.SelectedItems.Count > 0)
                {
                    OnSelection();
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.OwnerDraw = true;
            this.listView.Size = new System.Drawing.Size(244, 300);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.List;
            this.listView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
            // 
            // FileBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Name = "FileBrowserControl";
            this.Size = new System.Drawing.Size(244, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// One list row. The displayed name is the last backslash-separated segment of the path, so
    /// C:\Data\Reports gives Reports.
    /// </summary>
    class FileBrowserItem : ListViewItem
    {
        private bool _IsFolder = false;
        private Icon _Icon = null;
        string _Name = "";
        string _Path = "";

        public FileBrowserItem(string path, bool isFolder)
        {
            _IsFolder = isFolder;
            _Path = path;
            string[] pathparts = path.Split(@"\".ToCharArray());
            _Name = pathparts[pathparts.Length - 1];
            Text = _Name;
            // The icon is fetched once, when the item is built. It may be null, and Paint allows
            // for that.
            _Icon = IconExtractor.GetFileIcon(path, IconSize.Small);
        }

        public override string ToString()
        {
            return _Name;
        }

        /// <summary>
        /// Draws the background and text through the framework, then the icon at the row's top-left
        /// corner at the icon's own size.
        /// </summary>
        public void Paint(DrawListViewItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawText();
            if (_Icon != null)
            {
                e.Graphics.DrawIcon(_Icon, new Rectangle(e.Bounds.X, e.Bounds.Y, _Icon.Width, _Icon.Height));
            }
        }
    }

    /// <summary>
    /// Wraps shell32 SHGetFileInfo to fetch the shell icon for a path.
    /// </summary>
    class IconExtractor
    {
        private class Win32
        {
            public const uint SHGFI_ICON = 0x00000100;
            public const uint SHGFI_LARGEICON = 0x00000000;
            public const uint SHGFI_SMALLICON = 0x00000001;
            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
            [DllImport("user32.dll")]
            public static extern bool DestroyIcon(IntPtr hIcon);
        }

        /// <summary>
        /// Sequential layout and fixed 260- and 80-character buffers give the struct the shape the
        /// native call fills; its marshaled size is passed as cbSfi.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        /// <summary>
        /// Returns a managed copy of the shell icon for the path, or null if any step throws.
        /// </summary>
        public static Icon GetFileIcon(string fileName, IconSize _iconSize)
        {
            Icon icon = null;

            try
            {
                IconExtractor.SHFILEINFO shinfo = new IconExtractor.SHFILEINFO();
                string iconPath = fileName;
                uint dwAttr = 0x00000000;
                uint cbSfi = (uint)System.Runtime.InteropServices.Marshal.SizeOf(shinfo);
                uint filetype = Win32.SHGFI_ICON;
                // SHGFI_ICON asks for an icon handle, and the low bit picks the size, so
                // IconSize.Small gives 0x101 and Large gives 0x100.
                uint shgfi = filetype | (_iconSize == IconSize.Large
                                                         ? Win32.SHGFI_LARGEICON
                                                         : Win32.SHGFI_SMALLICON);

                Win32.SHGetFileInfo(iconPath, dwAttr, ref shinfo, cbSfi, shgfi);

                // Clone produces an icon that owns its own handle, which is why the shell's handle
                // can be released straight after with DestroyIcon.
                icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
                Win32.DestroyIcon(shinfo.hIcon);
            }
            catch
            {
                return null;
            }
            return icon;
        }
    }
}
