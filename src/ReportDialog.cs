/*
 * Hosts a ReportControl that fills the form and exposes report operations to a host: a lazily
 * created shared instance, patient and timepoint selection, template and archive loading, and
 * print, preview and save-to-bitmap flows for several layout kinds. Almost every flow sets the
 * control's layout mode, calls ctrl.SetPatient and copies the patient ID and timepoint into the
 * shared patient-info object. It then loads or creates a named layout, configures objects on the
 * first page and clears TemplateChanged before printing or previewing. In Reporting_3D mode,
 * closing hides the window behind a tray icon and cancels the close, unless the dispose flag is
 * set or minimize-on-close is off. Window position, size and maximized state are read from a
 * per-user registry key on load and written back on closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;

using Microsoft.Win32;


using Imaging.Ceph;
using Imaging.Utility;
using Imaging.Reports.ReportObjects;
using Imaging.Reports.PrintDialog;
using Imaging.SQL;


namespace Imaging.Reports
{
    /// <summary>
    /// Report dialog window, main interop class
    /// </summary>
    public partial class ReportDialog : Form
    {
        #region Members

        /// <summary>
        /// Shared instance created on demand by Get and cleared by DisposeSingleton or
        /// SaveAndClose; the next Get after clearing builds a new dialog.
        /// </summary>
        static ReportDialog _Singleton = null;
        /// <summary>
        /// Becomes true in OnLoad. Until then IsShowAfterAdd always answers true, and SetPatient
        /// may restore saved report state.
        /// </summary>
        bool _InitialShowDone = false;
        /// <summary>
        /// Set only through SetDisposeFlag. When true, OnClosing lets the close go ahead and
        /// removes the tray icon instead of hiding the window.
        /// </summary>
        bool _Disposing = false;
        /// <summary>
        /// Holds the result of ctrl.LoadReportState from the last SetPatient call that ran the
        /// restore; calls that skip the restore leave the previous value in place.
        /// </summary>
        bool _ReportRestored = false;
        /// <summary>
        /// Plain storage behind IsPrintOneToOne; in this file only the type/view overload of
        /// PrintMeasurements writes it, copying the print dialog's one-to-one choice for the host
        /// to read.
        /// </summary>
        bool _IsPrintOneToOne = false;
        /// <summary>
        /// Exposed as PrintButtonClicked and passed into the CustomPrintDialog constructor by
        /// LoadPageLayout and by both PrintMeasurements overloads.
        /// </summary>
        bool _PrintButtonClickedInMisario = false;

        /// <summary>
        /// Stays null until the first AddSuperimposedTracing. While it is null,
        /// PrintSuperimpositions only switches the layout mode and returns without loading
        /// anything.
        /// </summary>
        List<SuperimposeTracingInfo> _SuperimposedTracings = null;

        /// <summary>
        /// Created with the form and set to null by Dispose; the members that use it without a null
        /// check expect Dispose not to have run yet.
        /// </summary>
        ReportControl ctrl = new ReportControl();

        /// <summary>
        /// Written by ShowModal and kept afterwards. When false, OnClosing closes for real and
        /// disposes the tray icon instead of hiding the window.
        /// </summary>
        bool _MinimizeOnClose = true;

        #endregion

        #region Static Methods
        /// <summary>
        /// Passes straight through to CephWrap's static setting; the dialog keeps no copy, so
        /// GetEnabledA always reports CephWrap's current value.
        /// </summary>
        public static void SetEnabledA(bool bValue)
        {
            CephWrap.SetEnabledA(bValue);
        }

        public static bool GetEnabledA()
        {
            return CephWrap.GetEnabledA();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Base constructor with default layout.
        /// </summary>
        public ReportDialog()
        {
            // InitializeComponent has to run first: it creates the tray icon and wires the Resize,
            // KeyDown and VisibleChanged handlers that later steps depend on.
            InitializeComponent();

            // Always include annotations
            ZalneDor.GetIniBool("Defaults", "ShowAnnotations", true, false);

            // Setup child windows
            this.Controls.Add(ctrl);
            // The control is placed at the origin and sized to the client rectangle here; after
            // this the Resize handler keeps the two in step.
            ctrl.Location = new Point(0, 0);
            ctrl.Width = ClientRectangle.Width;
            ctrl.Height = ClientRectangle.Height;
            ctrl.ShowExitOption(true);


            // Starting in Reporting_3D matters for closing, because that is the only mode in which
            // OnClosing hides the window to the tray instead of closing it.
            ctrl.SetLayoutMode(EditingMode.Reporting_3D);
        }

        /// <summary>
        /// Base constructor that loads a default layout for the specified patient timepoint
        /// </summary>
        public ReportDialog(string templateName, string patientID, int timepoint)
        {
            // Repeats the parameterless setup, then selects the patient. _InitialShowDone is still
            // false at this point, so SetPatient may restore saved report state when save-on-exit
            // is enabled.
            InitializeComponent();

            // Always include annotations
            ZalneDor.GetIniBool("Defaults", "ShowAnnotations", true, false);

            // Setup child windows
            this.Controls.Add(ctrl);
            ctrl.Location = new Point(0, 0);
            ctrl.Width = ClientRectangle.Width;
            ctrl.Height = ClientRectangle.Height;
            ctrl.ShowExitOption(true);
            ctrl.SetLayoutMode(EditingMode.Reporting_3D);

            SetPatient(patientID, timepoint);
        }

        ~ReportDialog()
        {
        }

        /// <summary>
        /// The flag is inverted: passing true sets IniClass.showErrorsOnInit to false, which
        /// silences errors during ini initialisation; passing false turns them back on.
        /// </summary>
        public static void SetSilentINIAccess(bool access)
        {
            IniClass.showErrorsOnInit = !access;
        }

        /// <summary>
        /// Setup debug output. Send all debug messages to a file.
        /// </summary>
        private void RedirectErrorReports()
        {
            // Redirection happens only when the ReportEngineDebugOutputPath ini value holds a
            // path; otherwise the method does nothing.
            string debugPath = ZalneDor.GetIniString("Defaults", "ReportEngineDebugOutputPath", "", false);
            if (debugPath != "")
            {
                StreamWriter debug = null;
                // Creates the file when it is absent and otherwise opens it in append mode, so the
                // logs of earlier sessions are kept below the new banner.
                if (!System.IO.File.Exists(debugPath))
                {
                    debug = System.IO.File.CreateText(debugPath);
                }
                else
                {
                    debug = new System.IO.StreamWriter(debugPath, true);
                }

                // Writes a session banner with the current short date and time. The writer is
                // closed before the trace listener opens the same path, so the two never hold the
                // file at the same time.
                debug.WriteLine(Environment.NewLine + Environment.NewLine + "*****************************************************************************************");
                debug.WriteLine("Imaging.Reports Session started: " + DateTime.Now.ToShortDateString() + " | " + DateTime.Now.ToShortTimeString());
                debug.WriteLine("*****************************************************************************************");
                debug.Close();

                // From here on every Trace message is also written to the file. OnClosing calls
                // Trace.Close, which flushes and closes this listener along with the others.
                TextWriterTraceListener[] l = { new TextWriterTraceListener(debugPath) };
                Trace.Listeners.AddRange(l);
            }
        }

        #endregion

        #region Singleton

        /// <summary>
        /// The first call builds the dialog with the parameterless constructor. Later calls return
        /// that same instance until DisposeSingleton or SaveAndClose clears the field.
        /// </summary>
        public static ReportDialog Get()
        {
            if (_Singleton == null)
            {
                _Singleton = new ReportDialog();
            }

            return _Singleton;
        }

        /// <summary>
        /// Disposes the shared dialog if there is one and clears the field, then forces a garbage
        /// collection so the released form and control objects are collected right away.
        /// </summary>
        public static void DisposeSingleton()
        {
            if (_Singleton != null)
            {
                _Singleton.Dispose();
            }
            _Singleton = null;
            System.GC.Collect();
        }

        /// <summary>
        /// Declares a parameterless Dispose on the form. The control is removed from Controls
        /// before DisposeControl, and the tray icon is hidden before it is disposed so no stale
        /// icon stays in the notification area. Each field is null-checked and then cleared, so a
        /// second call skips those steps. base.Dispose ends in the designer's Dispose(bool), which
        /// disposes the components container.
        /// </summary>
        public void Dispose()
        {
            if (ctrl != null)
            {
                Controls.Remove(ctrl);
                ctrl.DisposeControl();
                ctrl = null;
            }
            if (notifyReports != null)
            {
                notifyReports.Visible = false;
                notifyReports.Dispose();
                notifyReports = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Clear out current report, leave placeholder in template
        /// </summary>
        public void DisposeReport()
        {
            // Disposes only the pages. The control itself and its current template stay in place,
            // so new images can be added later.
            if (ctrl != null)
            {
                ctrl.DisposePages();
            }
        }

        /// <summary>
        /// The order matters. The unsaved-template prompt comes first, and a Cancel returns false
        /// with the window still open and nothing saved. Report state is saved next, then the
        /// dispose flag is set so Close really closes, and last the temp files are deleted. When no
        /// shared dialog exists the method simply returns true.
        /// </summary>
        public static bool SaveAndClose()
        {
            if (_Singleton != null)
            {
                // Returns false if the user cancels.
                // Should stay open and will not access images
                if (!_Singleton.CheckTemplateChanged())
                {
                    return false;
                }

                // Save before and while closing
                _Singleton.SaveReportState();

                // Without this flag, OnClosing in Reporting_3D mode with minimize-on-close on
                // would cancel the close and only hide the window.
                _Singleton.SetDisposeFlag(true);
                _Singleton.Close();

                // cleanup temp files
                string path = System.IO.Path.GetTempPath();
                // Deletes every file matching *.dit in the folder returned by Path.GetTempPath,
                // whichever process wrote it.
                string[] fileList = System.IO.Directory.GetFiles(path, "*.dit");
                foreach(string f in fileList)
                {
                    System.IO.File.Delete(f);
                }
            }
            // The field is cleared in either case, so the next Get builds a fresh dialog.
            _Singleton = null;
            return true;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// refocus the report window
        /// </summary>
        public void ShowAndFocus()
        {
            // Shows the window and restores it only if it is minimized, so a maximized window
            // stays maximized; notifyReports_Click instead always forces Normal. The tray icon is
            // hidden once the window is back.
            Show();
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            BringToFront();
            Focus();
            if (notifyReports != null)
            {
                notifyReports.Visible = false;
            }
        }

        public bool IsInitialized()
        {
            // Reports whether OnLoad has run, which happens once for the form's first display.
            return _InitialShowDone;
        }

        /// <summary>
        /// Save current settings to file if enabled
        /// </summary>
        public void SaveReportState()
        {
            // When the save-on-exit option is off, nothing is written.
            if (OptionsContainer.IsSaveStateOnExit)
            {
                ctrl.SaveReportState();
            }
        }

        public bool ReportRestored()
        {
            return _ReportRestored;
        }

        /// <summary>
        /// Returns false only when the template has changed and the user picks Cancel. Yes saves
        /// the template first, No drops the changes, and in both cases the method returns true. It
        /// calls the tray-icon click handler, which ignores its arguments, so the window is
        /// restored before the message box appears.
        /// </summary>
        public bool CheckTemplateChanged()
        {
            if (ctrl.TemplateChanged)
            {
                notifyReports_Click(null, null); // Bring into focus in case called from another app

                // Interupt Close and do save
                string msg = "Do you want to save changes made to the current report template?";
                DialogResult res = MessageBox.Show(msg, "Save Changes to Report Template", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Cancel)
                {
                    return false;
                }
                if (res == DialogResult.Yes)
                {
                    ctrl.SaveCurrentTemplate();
                }
            }
            return true;
        }
        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad runs first so Load handlers fire before the window bounds are restored
            // from the registry.
            base.OnLoad(e);
            if (notifyReports != null)
            {
                notifyReports.Visible = false;
            }
            _InitialShowDone = true;

            ////// Setup ability to restore window size and location
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Misario Imaging Systems\Reports");
            // On a first run the key is absent and the designer's size and position stay. Position
            // is restored only when both coordinates are positive; for example, a saved X of -1200
            // with Y of 100 keeps the default position, and so does X of 0.
            if (key != null)
            {
                // Location
                int x = (int)key.GetValue("X", 0);
                int y = (int)key.GetValue("Y", 0);
                if (x > 0 && y > 0)
                {
                    Location = new Point(x, y);
                }

                // Size
                int width = (int)key.GetValue("W", 0);
                // Width and height are the outer size, which is what OnClosing stores. Both must
                // be positive; the form's 500 by 300 minimum size still applies to any smaller
                // values.
                int height = (int)key.GetValue("H", 0);
                if (width > 0 && height > 0)
                {
                    Width = width;
                    Height = height;
                }

                // Maximized
                int max = (int)key.GetValue("Maximized", 0);
                // Only the value 1 maximizes. Because this comes after the size is set, the
                // restored normal bounds are the ones the window returns to when it is
                // un-maximized.
                if (max == 1)
                {
                    WindowState = FormWindowState.Maximized;
                }
                key.Close();
            }
        }

        /// <summary>
        /// When the first display finds no pages in the control, for example a dialog opened
        /// without a patient layout, it prompts the user to open a layout.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (ctrl != null && ctrl.GetPageCount() == 0)
            {
                ctrl.ShowOpenLayoutDialog();
            }
        }

        /// <summary>
        /// Runs in this order: ask about unsaved layout changes, clear the undo history, close
        /// trace output, save window bounds, then either hide to the tray with the close cancelled
        /// or remove the tray icon.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Check template changed
            if (ctrl != null)
            {
                // Only Layouts_2D mode asks here. A Cancel returns at once, before trace output,
                // the registry or the tray icon are touched, and the window stays open.
                if (ctrl.TemplateChanged && LayoutMode.Mode == EditingMode.Layouts_2D)
                {
                    string str = "Do you want to save changes to the current layout?";
                    DialogResult res = MessageBox.Show(str, "Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (res == DialogResult.Yes)
                    {
                        ctrl.SaveCurrentTemplate();
                    }
                }
                // The undo and redo history is cleared on every close that goes past the prompt,
                // including one that only hides the window to the tray.
                ctrl.ClearUndoRedoStack();
            }

            // Closes all trace listeners, including the debug file from RedirectErrorReports, even
            // when the window is only being hidden.
            Trace.Close();

            ////// Window resize
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Misario Imaging Systems\Reports", true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(@"Software\Misario Imaging Systems\Reports", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            if (key != null)
            {
                // While maximized, only the flag is written and the earlier normal position and
                // size stay in the registry; storing the maximized bounds would make the window
                // open full-screen-sized but not maximized next time.
                if (WindowState == FormWindowState.Maximized)
                {
                    key.SetValue("Maximized", 1, RegistryValueKind.DWord);
                }
                else
                {
                    key.SetValue("Maximized", 0, RegistryValueKind.DWord);

                    key.SetValue("X", Location.X, RegistryValueKind.DWord);
                    key.SetValue("Y", Location.Y, RegistryValueKind.DWord);

                    key.SetValue("W", Width, RegistryValueKind.DWord);
                    key.SetValue("H", Height, RegistryValueKind.DWord);
                }
                key.Close();
            }

            // If not disposing show the notification for a time.
            if (!_Disposing && _MinimizeOnClose && LayoutMode.Mode == EditingMode.Reporting_3D)
            {
                // Hide window
                if (notifyReports != null)
                {
                    // The icon is made visible before Hide because a balloon tip shows only on a
                    // visible NotifyIcon. The VisibleChanged handler clears the icon only when the
                    // window becomes visible, so hiding leaves it up.
                    notifyReports.Visible = true;
                }
                Hide();

                // Notify user
                if (notifyReports != null)
                {
                    // Asks for a 2000 millisecond balloon with an empty title telling the user to
                    // click the icon to restore the window.
                    notifyReports.ShowBalloonTip(2000, "", "Contoso Reports has been minimized. Click this icon to restore the report window.", ToolTipIcon.Info);
                }

                // Cancelling keeps the form and its report alive, so the tray icon click or
                // ShowAndFocus can bring the same instance back.
                e.Cancel = true;
            }
            else
            {
                // On a real close the icon is hidden and disposed so it does not stay in the
                // notification area; Dispose later finds the field null and skips it.
                if (notifyReports != null)
                {
                    notifyReports.Visible = false;
                    notifyReports.Dispose();
                    notifyReports = null;
                }
            }
            // base.OnClosing raises the Closing event with e.Cancel already decided by the steps
            // above.
            base.OnClosing(e);
        }

        /// <summary>
        /// Always forces the Normal window state, so a window hidden while maximized comes back
        /// un-maximized. CheckTemplateChanged also calls this with null arguments to bring the
        /// window forward.
        /// </summary>
        private void notifyReports_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
            BringToFront();
            if (notifyReports != null)
            {
                notifyReports.Visible = false;
            }
        }

        #endregion

        #region Public Methods (Host Control Interaction Exposed to Host)

        /// <summary>
        /// In this file only SaveAndClose sets the flag; once it is true, every later close goes
        /// through instead of hiding.
        /// </summary>
        public void SetDisposeFlag(bool val)
        {
            _Disposing = val;
        }

        /// <summary>
        /// ShowDialog blocks until the window closes. The minimize-on-close choice stays in the
        /// field, so it also governs later closes of the same instance.
        /// </summary>
        public void ShowModal(bool minimizeOnClose)
        {
            _MinimizeOnClose = minimizeOnClose;

            ShowDialog();
        }

        #endregion

        #region Methods exposed to host for access to (readonly) options

        /// <summary>
        /// Before the first load this always returns true. After that it follows the
        /// show-dialog-on-add option, so with that option off an added image does not bring the
        /// dialog up.
        /// </summary>
        public bool IsShowAfterAdd()
        {
            // always auto show the first time
            if (!_InitialShowDone)
            {
                return true;
            }

            if (OptionsContainer.GetShowDialogOnAdd())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the auto-update option on each call; nothing is cached here.
        /// </summary>
        public bool IsAutoUpdate()
        {
            return OptionsContainer.GetAutoUpdate();
        }

        /// <summary>
        /// Plain storage. Setting it does not change how the control draws or prints.
        /// </summary>
        public bool IsPrintOneToOne
        {
            get
            {
                return _IsPrintOneToOne;
            }
            set
            {
                _IsPrintOneToOne = value;
            }
        }

        /// <summary>
        /// The getter reads the global LayoutMode.Mode, not a field of this form, so it reflects
        /// whichever mode was set last. The setter switches between Layouts_2D_Preview and
        /// Layouts_2D; setting false from Reporting_3D ends in Layouts_2D, not back in 3D.
        /// </summary>
        public bool IsPrintPreview
        {
            get
            {
                if (LayoutMode.Mode == EditingMode.Layouts_2D_Preview)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value == true)
                {
                    ctrl.SetLayoutMode(EditingMode.Layouts_2D_Preview);
                }
                else
                {
                    ctrl.SetLayoutMode(EditingMode.Layouts_2D);
                }
            }
        }

        /// <summary>
        /// Plain storage, read when the print dialogs are built in LoadPageLayout and both
        /// PrintMeasurements overloads.
        /// </summary>
        public bool PrintButtonClicked
        {
            get
            {
                return _PrintButtonClickedInMisario;
            }
            set
            {
                _PrintButtonClickedInMisario = value;
            }
        }

        /// <summary>
        /// Only the two names checked here come back empty. Other built-in names such as "Default
        /// SideBySide" or "Default Superimposition" are returned as they are.
        /// </summary>
        public string GetCurrentTemplateName()
        {
            // don't show it if it is default
            if (ctrl.CurrentTemplateName == "Default Single Image" || ctrl.CurrentTemplateName == "Default Measurements")
            {
                return "";
            }
            return ctrl.CurrentTemplateName;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Searches the patient currently held in the shared patient-info object, comparing names
        /// after ToLower so case is ignored. The first match wins when names repeat, and -1 comes
        /// back when the patient is not found or no name matches.
        /// </summary>
        public int GetTpIndexForName(string tpName)
        {
            Patient pat = Patient.GetPatient(VeltalorPatientInfoStrings.Get().PatientID);
            if (pat != null)
            {
                for (int i = 0; i < pat.Timepoints.Count; i++)
                {
                    if (pat.GetTimepointNameAtIndex(i).ToLower() == tpName.ToLower())
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public int GetLastTpIndex()
        {
            return GetLastTpIndex(VeltalorPatientInfoStrings.Get().PatientID);
        }

        /// <summary>
        /// Keeps the index with the latest date, using a strict comparison. If timepoints 0, 1 and
        /// 2 have dates in the order 0 &lt; 2 &lt; 1, the result is 1, and two equal latest dates
        /// give the lower index. An unknown patient or one with no timepoints gives -1.
        /// </summary>
        public int GetLastTpIndex(string patID)
        {
            DateTime compareTime = DateTime.MinValue;
            int tpIndex = -1;
            Patient pat = Patient.GetPatient(patID);
            if (pat != null)
            {
                for (int i = 0; i < pat.Timepoints.Count; i++)
                {
                    DateTime current = pat.GetTimepointDateAtIndex(i);
                    if (current > compareTime)
                    {
                        tpIndex = i;
                        compareTime = current;
                    }
                }
            }
            return tpIndex;
        }

        /// <summary>
        /// The control is updated first, then the shared patient-info object. Saved report state is
        /// restored only before the first show and only with save-on-exit enabled, so switching
        /// patients after the window has loaded never reloads saved state.
        /// </summary>
        public void SetPatient(string patID, int tp)
        {
            ctrl.SetPatient(patID, tp);

            VeltalorPatientInfoStrings.Get().PatientID = patID;
            VeltalorPatientInfoStrings.Get().TP = tp;

            if (!_InitialShowDone && OptionsContainer.IsSaveStateOnExit)
            {
                _ReportRestored = ctrl.LoadReportState();
            }
        }

        /// <summary>
        /// Sets the patient on the control and in the shared patient-info object before opening the
        /// archive, the same order every other load path here follows.
        /// </summary>
        public void OpenReportArchiveFile(string reportPath, string patientID, int timepoint)
        {
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            ctrl.OpenReportArchive(reportPath);
        }

        /// <summary>
        /// Selects the patient, then loads the named template; the mode is left as it was, unlike
        /// the print and save flows, which switch to Layouts_2D.
        /// </summary>
        public void LoadReport(string templateName, string patientID, int timepoint)
        {
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            ctrl.LoadTemplate(templateName, true);
        }

        /// <summary>
        /// If the print dialog is cancelled, the template stays loaded and nothing is printed. The
        /// dialog is parented to this window's handle.
        /// </summary>
        public void PrintReport(string templateName, string patientID, int timepoint)
        {
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            ctrl.LoadTemplate(templateName, true);

            CustomPrintDialog cpd = new CustomPrintDialog(CustomDialogType.NoCustomization);
            if (cpd.ShowDialog(this.Handle) == DialogResult.OK)
            {
                ctrl.PrintReport(cpd.PrinterSettings);
            }
        }

        /// <summary>
        /// Loads the same way as LoadReport and then switches the control into Layouts_2D_Preview
        /// through the IsPrintPreview setter.
        /// </summary>
        public void PrintPreviewReport(string templateName, string patientID, int timepoint)
        {
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            ctrl.LoadTemplate(templateName, true);

            IsPrintPreview = true;
        }

        /// <summary>
        /// Switches to Layouts_2D and makes sure the layouts folder exists before any layout path
        /// is used. For Single and SideBySide jobs the caller's LayoutName is replaced by a
        /// built-in name. A missing layout file is built after the user agrees to convert. The
        /// layout is then loaded and filled in, and the method ends by saving, previewing, printing
        /// or, when loadInEditor is true, leaving the layout open for editing.
        /// </summary>
        public void LoadPageLayout(PrintImageInfo printInfo, bool loadInEditor)
        {
            ctrl.SetLayoutMode(EditingMode.Layouts_2D);
            string path = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // setup the layout name
            if (printInfo.PrintJobType == PrintImageInfo.JobType.Single)
            {
                // Replaces any LayoutName the caller supplied for a single-image job; jobs of
                // other types keep the name they came with.
                printInfo.LayoutName = "Default Single Image"; 
            }
            else if (printInfo.PrintJobType == PrintImageInfo.JobType.SideBySide)
            {
                if (printInfo.SbSVertical)
                {
                    printInfo.LayoutName = "Default SideBySide Vertical";
                }
                else
                {
                    printInfo.LayoutName = "Default SideBySide";
                }
            }

            // Get file path
            string filePath = MisarioLayoutPath.GetPathFromLayoutName(printInfo.LayoutName);

            // Create the layout if it does not exist yet
            if (!File.Exists(filePath))
            {
                // First check with user about loading default
                if (!CheckConversionUserChoice(printInfo))
                {
                    // Declining leaves the control in Layouts_2D with the folder created, but
                    // without the new patient or layout.
                    return; // Abort load if cancelled by user
                }
                // Only the three built-in names create a template. Any other missing layout name
                // gets no template, and its file path is still handed to LoadPageLayoutTemplate.
                switch (printInfo.LayoutName)
                {
                    case "Default Single Image":
                        ctrl.CreateDefaultTemplate();
                        break;
                    case "Default SideBySide":
                        ctrl.CreateDefaultSideBySideTemplate(false);
                        break;
                    case "Default SideBySide Vertical":
                        ctrl.CreateDefaultSideBySideTemplate(true);
                        break;
                }
            }

            // The patient is selected after any default template has been created and before the
            // layout file is loaded.
            ctrl.SetPatient(printInfo.PatientID, printInfo.Timepoint);

            VeltalorPatientInfoStrings.Get().PatientID = printInfo.PatientID;
            VeltalorPatientInfoStrings.Get().TP = printInfo.Timepoint;

            // Unlike SaveLayoutToFile, this passes the whole print request to the loader along
            // with the path and name.
            ctrl.LoadPageLayoutTemplate(filePath, printInfo.LayoutName, printInfo);

            // The default images are filled in only after the layout has loaded, because they are
            // found among the loaded first page's image objects.
            if (printInfo.PrintJobType == PrintImageInfo.JobType.Single)
            {
                LoadSingleImageSettings(printInfo);
            }
            else if (printInfo.PrintJobType == PrintImageInfo.JobType.SideBySide)
            {
                LoadSideBySideSettings(printInfo);
            }

            // Always include annotations
            // Not sure how bad this will look for ortho views
            bool annotationsVisible = ZalneDor.GetIniBool("Defaults", "ShowAnnotations", true, false);

            // Show Anonymizers from ini
            bool showAnonymizers = ZalneDor.GetIniInt("Defaults", "ShowAnonymizerBars", 1, false) == 1;

            // Annotations default to shown. Anonymizer bars show only when ShowAnonymizerBars
            // reads exactly 1, which is also the default; 0 or 2 hides them.
            ctrl.SetShowAnnotations(annotationsVisible);
            ctrl.SetShowAnonymizers(showAnonymizers);

            // Marks the freshly loaded layout as unchanged so closing in Layouts_2D does not ask
            // to save it. The save branch sets the flag again after its own visibility changes.
            ctrl.TemplateChanged = false;

            // When loadInEditor is true nothing more happens. Otherwise a clipboard or file save
            // wins over preview, and preview wins over printing.
            if (!loadInEditor)
            {
                // First check if saving
                if (printInfo.SaveToClipboard || printInfo.SaveFilePath != "")
                {
                    // have save display 1 to 1
                    ctrl.SetImages1To1(printInfo.Make1To1);

                    if (!printInfo.IncludeLabels)
                    {
                        ctrl.SetLabelsVisible(false);
                    }
                    if (!printInfo.IncludeLogoImages)
                    {
                        ctrl.SetLogoImagesVisible(false);
                    }
                    ctrl.SetShowPlaceHolder(printInfo.ShowPlaceHolders);
                    ctrl.TemplateChanged = false;

                    Size s;
                    // A positive SaveWidth uses the width and height given. Otherwise Size.Empty
                    // is passed and SaveHeight is ignored, so a SaveWidth of 0 with a SaveHeight
                    // of 800 still gives Size.Empty.
                    if (printInfo.SaveWidth > 0)
                    {
                        s = new Size(printInfo.SaveWidth, printInfo.SaveHeight);
                    }
                    else
                    {
                        s = Size.Empty;
                    }

                    if (!printInfo.SaveIndividually)
                    {
                        // Only page index 0 is saved, either as one bitmap or as one file per
                        // image.
                        ctrl.SavePageToBitmap(printInfo.SaveFilePath, 0, s);
                    }
                    else
                    {
                        ctrl.SaveImagesIndividually(0, printInfo.SaveFilePath, s);
                    }
                }
                else if (printInfo.Preview)
                {
                    // Preview only applies the one-to-one choice; the label, logo and placeholder
                    // settings used for saving are left untouched here.
                    IsPrintPreview = true;
                    ctrl.SetImages1To1(printInfo.Make1To1);
                }
                else
                {
                    // Print layout as before
                    CustomPrintDialog cpd = new CustomPrintDialog(CustomDialogType.OneToOneAndPreview, PrintButtonClicked);
                    // printInfo.Preview is always false on this branch, since the preview branch
                    // above is taken otherwise, so the dialog opens with preview unchecked.
                    cpd.PrintPreview = printInfo.Preview;
                    cpd.PrintOneToOne = printInfo.Make1To1;

                    // check page for all traced images and force 1 to 1
                    if (ctrl.GetPageList()[0].HasOnlyTracedImages)
                    {
                        cpd.ForceOneToOne = true;
                    }

                    // get printer settings from page ini and set location in dialog
                    PageSetupData psData = ctrl.GetPageList()[0].GetPageSettings();
                    // Missing page settings or a layout with no default printer leave the dialog's
                    // printer choice as it is.
                    if (psData != null)
                    {
                        if (psData.DefaultPrinter != "")
                        {
                            cpd.PrinterNameOnLayout = psData.DefaultPrinter;
                        }
                    }

                    // On Cancel the layout stays loaded in Layouts_2D and nothing prints. On OK
                    // the one-to-one choice is applied and preview mode is set from the dialog;
                    // the report prints only when preview is unchecked.
                    if (cpd.ShowDialog(this.Handle) == DialogResult.OK)
                    {
                        ctrl.SetImages1To1(cpd.PrintOneToOne);

                        IsPrintPreview = cpd.PrintPreview;
                        if (!cpd.PrintPreview)
                        {
                            ctrl.PrintReport(cpd.PrinterSettings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the first image on page 0 marked Default; when there is none the page is left as
        /// loaded. The swap tables are indexed by the requested type and view, while the alternate
        /// info always uses the original pair.
        /// </summary>
        private void LoadSingleImageSettings(PrintImageInfo printInfo)
        {
            ReportImage defImage = null;
            ReportImage[] imageList = ctrl.GetPageList()[0].GetImageObjects();
            foreach (ReportImage p in imageList)
            {
                if (p.DefaultType == DefaultLayoutImageDesignation.Default)
                {
                    defImage = p;
                    break;
                }
            }

            if (defImage != null)
            {
                defImage.MisarioImageType = null;
                int imageType = printInfo.ImageType;
                int imageView = printInfo.ImageView;
                int timepoint = printInfo.Timepoint;

                // Check for swap
                if (printInfo.SwappedImageType[imageType, imageView] >= 0 &&
                    printInfo.SwappedImageView[imageType, imageView] >= 0)
                {
                    imageType = printInfo.SwappedImageType[printInfo.ImageType, printInfo.ImageView];
                    imageView = printInfo.SwappedImageView[printInfo.ImageType, printInfo.ImageView];
                    timepoint = printInfo.SwappedImageTimepoint[printInfo.ImageType, printInfo.ImageView];
                }

                defImage.SetImageInfo(printInfo.PatientID, timepoint, imageType, imageView, printInfo.ImageAlternateInfo[printInfo.ImageType, printInfo.ImageView]);
            }
        }

        /// <summary>
        /// The loop stops as soon as both a left and a right default image have been seen, so later
        /// duplicates are ignored. If either side is missing, neither image is changed.
        /// </summary>
        private void LoadSideBySideSettings(PrintImageInfo printInfo)
        {
            // Seach for left and right defautl images
            ReportImage left = null;
            ReportImage right = null;
            ReportImage[] imageList = ctrl.GetPageList()[0].GetImageObjects();
            foreach (ReportImage p in imageList)
            {
                if (p.DefaultType == DefaultLayoutImageDesignation.DefaultLeft)
                {
                    left = p;
                }
                if (p.DefaultType == DefaultLayoutImageDesignation.DefaultRight)
                {
                    right = p;
                }
                if (left != null && right != null)
                {
                    break;
                }
            }

            if (left != null &&
                right != null)
            {
                left.MisarioImageType = null;
                int imageType = printInfo.ImageType;
                int imageView = printInfo.ImageView;
                int timepoint = printInfo.Timepoint;
                // The left image uses the request's own type, view and timepoint with no swap
                // lookup; the right image takes every value from the side-by-side fields.
                left.SetImageInfo(printInfo.PatientID, timepoint, imageType, imageView);

                right.MisarioImageType = null;
                right.SetImageInfo(printInfo.PatientID, printInfo.SbSTimepoint, printInfo.SbSImageType, printInfo.SbSImageView);
            }
        }

        /// <summary>
        /// Switches to Layouts_2D, loads the named layout for the patient, applies the visibility
        /// options and saves page 0 to a file. Unlike LoadPageLayout, it never creates a missing
        /// layout and never asks the user anything.
        /// </summary>
        public void SaveLayoutToFile(string destFilePath, int width, int height, string templateName, string patientID, int timepoint, bool make1to1, bool saveIndividually, bool includeLabels, bool includeLogoImages, bool showPlaceHolders)
        {
            ctrl.SetLayoutMode(EditingMode.Layouts_2D);
            string path = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Get file path
            string filePath = MisarioLayoutPath.GetPathFromLayoutName(templateName);
            // A timepoint of -1 means the patient's latest timepoint. For example, dates ordered 0
            // < 2 < 1 resolve to 1, and an unknown patient stays at -1.
            if (timepoint == -1)
            {
                timepoint = GetLastTpIndex(patientID);
            }
            // load layout and patient
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            ctrl.LoadPageLayoutTemplate(filePath, templateName);

            // Set Options
            ctrl.SetImages1To1(make1to1);
            // False only hides labels or logo images; true leaves them as the layout defines them.
            if (!includeLabels)
            {
                ctrl.SetLabelsVisible(false);
            }
            if (!includeLogoImages)
            {
                ctrl.SetLogoImagesVisible(false);
            }
            ctrl.SetShowPlaceHolder(showPlaceHolders);

            // Always include annotations
            bool annotationsVisible = ZalneDor.GetIniBool("Defaults", "ShowAnnotations", true, false);

            // Show Anonymizers from ini
            bool showAnonymizers = ZalneDor.GetIniInt("Defaults", "ShowAnonymizerBars", 1, false) == 1;

            ctrl.SetShowAnnotations(annotationsVisible);
            ctrl.SetShowAnonymizers(showAnonymizers);
            ctrl.TemplateChanged = false;

            // save bmp
            if (!saveIndividually)
            {
                ctrl.SavePageToBitmap(destFilePath, 0, new Size(width, height));
            }
            else
            {
                ctrl.SaveImagesIndividually(0, destFilePath, new Size(width, height));
            }
        }

        /// <summary>
        /// Loads or creates the Default Measurements layout for the patient. It attaches ceph
        /// tracing data from the stored image of the given type and view to the first measurement
        /// list and its linked image, then previews or asks how to print.
        /// </summary>
        public void PrintMeasurements(int type, int view, string patientID, int timepoint, string analysis, bool printPreview, bool showWiggle, bool showColor)
        {
            ctrl.SetLayoutMode(EditingMode.Layouts_2D);
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            string path = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Check for Defautl Layout
            string filePath = MisarioLayoutPath.GetPathFromLayoutName("Default Measurements");
            if (!File.Exists(filePath))
            {
                ctrl.CreateDefaultMeasurementsTemplate();
            }
            else
            {
                // Load default measurements template
                ctrl.LoadPageLayoutTemplate(filePath, "Default Measurements");
            }

            // Load ceph tracing (if any) from specified image
            // and check box to include in image
            ReportCephMeasurementsList[] cephList = ctrl.GetPageList()[0].GetMeasurementListObjects();
            if (cephList.Length > 0)
            {
                // Builds the file name from the working folder, the patient ID, a two-digit
                // timepoint, ".I" and the type and view digits. Patient "P1", timepoint 3, type 2,
                // view 1 gives P103.I21 in the working folder; timepoint 12 gives P112.I21.
                string imgpath = ZalneDor.GetWorkingFolder() + "\\" + patientID +
                                    (timepoint >= 10 ? timepoint.ToString() : "0" + timepoint.ToString()) +
                                    ".I" + type.ToString() + view.ToString();
                if (File.Exists(imgpath))
                {
                    MisarioImageFooterInfo fInfo = new MisarioImageFooterInfo(imgpath);
                    // Tracing is set up only when the image file's footer reports ceph data;
                    // otherwise the measurement list keeps whatever the layout gave it.
                    if (fInfo.ImageHasCephData())
                    {
                        // Set up the auto
                        bool gender = (VeltalorPatientInfoStrings.Get().Gender.ToLower().StartsWith("m")) ? (false) : (true);
                        // The gender flag computed above is false when the stored gender starts
                        // with "m" in any case and true for any other value.
                        DateTime birthdate = VeltalorPatientInfoStrings.Get().BirthDate;
                        int norm = VeltalorPatientInfoStrings.Get().Norm;
                        // The DIGI path comes from the Environment ini section. When that folder
                        // does not exist the user sees a message, no tracing is attached, and the
                        // print flow below still runs.
                        string digibin = ZalneDor.GetIniString("Environment", "DIGI", "");
                        if (Directory.Exists(digibin))
                        {
                            Patient pat = Patient.GetPatient(patientID);
                            // The timepoint's date and the patient's birth date both go into the
                            // CephPatientInfo used for the analysis.
                            DateTime tpdate = pat.GetTimepointDateAtIndex(timepoint);

                            CephWrap imageData = new CephWrap(new CephPatientInfo(birthdate, tpdate, gender, norm), imgpath, digibin);
                            imageData.AnalysisName = analysis;

                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            // The tracing settings from the ini section are loaded into the ceph
                            // data before it is attached to the list.
                            ZalneDor.GetIniSection("Lateral Xray Primary Tracings", out dic);
                            imageData.LoadIniSettings(dic);
                            int precision = ZalneDor.GetIniInt("defaults", "MeasWndNumDisplayPrec", 1);

                            // Only the first measurement list on the page is configured; any
                            // others keep their layout settings.
                            cephList[0].CephData = imageData;
                            cephList[0].ShowWiggle = showWiggle;
                            cephList[0].NumbersDecimalPoints = precision;
                            cephList[0].AllowPageSplit = true;
                            cephList[0].UseColors = showColor;

                            // Look for linked image, set path, align tracing ctr, set vis to true
                            if (cephList[0].LinkedImageGuid != System.Guid.Empty)
                            {
                                ReportImage[] imagelist = ctrl.GetPageList()[0].GetImageObjects();
                                foreach (ReportImage i in imagelist)
                                {
                                    if (i.ID.Equals(cephList[0].LinkedImageGuid))
                                    {
                                        i.MisarioPatientID = patientID;
                                        i.MisarioPatientTimepoint = timepoint;
                                        // The linked image is pointed at this patient, timepoint,
                                        // type and view. Its ceph data is reloaded with the
                                        // analysis and the image itself hidden, drawn one-to-one,
                                        // and its tracing offset aligned to TOOTH_POINT_1.
                                        i.SetImageType(type, view);
                                        if (i.HasCephData)
                                        {
                                            i.GetCephData().AnalysisName = analysis;
                                            i.GetCephData().LoadCephData();
                                            i.GetCephData().ShowImage = false;
                                        }
                                        i.Draw11 = true;
                                        i.AlignTracingOffsetToControl(TracingAlignment.TOOTH_POINT_1);
                                    }//if found guid
                                }//imagelists
                            }
                        }// no digi path
                        else
                        {
                            MessageBox.Show("Unable to load ceph tracing. Cannot locate bin path");
                        }
                    }// checking for ceph data
                }// if file exits
            }// Checking for CephMeasurements Lists on the page

            // Cleared after all the loading edits so they are not treated as user changes when the
            // window closes.
            ctrl.TemplateChanged = false;
            // Always include annotations
            bool annotationsVisible = ZalneDor.GetIniBool("Defaults", "ShowAnnotations", true, false);

            // Show Anonymizers from ini
            bool showAnonymizers = ZalneDor.GetIniInt("Defaults", "ShowAnonymizerBars", 1, false) == 1;

            ctrl.SetShowAnnotations(annotationsVisible);
            ctrl.SetShowAnonymizers(showAnonymizers);

            // With printPreview set, no dialog opens and the control goes straight to preview
            // mode.
            CustomPrintDialog cpd;
            if (!printPreview)
            {
                cpd = new CustomPrintDialog(CustomDialogType.InlcudeTracingAndPreview, PrintButtonClicked);
                // The dialog's tracing one-to-one box starts from the control's measurements
                // one-to-one setting.
                cpd.PrintTracing1to1 = ctrl.PrintMeasurements1to1;
                cpd.PrintPreview = printPreview;

                if (cpd.ShowDialog(this.Handle) == DialogResult.OK)
                {
                    IsPrintPreview = cpd.PrintPreview;
                    // The one-to-one choice is only stored for the host here; it is not applied to
                    // the control in this method.
                    IsPrintOneToOne = cpd.PrintOneToOne;

                    // Check for show or hide tracing
                    ReportImage[] imagelist = ctrl.GetPageList()[0].GetImageObjects();
                    foreach (ReportImage i in imagelist)
                    {
                        // The linked image is shown or hidden to match the tracing checkbox, and
                        // its one-to-one drawing is updated only when the tracing is printed.
                        if (cephList.Length > 0 && i.ID.Equals(cephList[0].LinkedImageGuid))
                        {
                            i.Visible = cpd.PrintTracing;
                            if (cpd.PrintTracing)
                            {
                                i.Draw11 = cpd.PrintTracing1to1;
                            }
                        }
                    }
                    if (!cpd.PrintPreview)
                    {
                        ctrl.PrintReport(cpd.PrinterSettings);
                    }
                }
                // user clicked cancel don't do anything
            }
            else // just load templates for preview
            {
                IsPrintPreview = true;
            }
        }

        /// <summary>
        /// Works like the type/view overload, with these differences: it reads a given image file,
        /// which must exist, sets the linked image to that custom path with ClipToBorder off, does
        /// not set the dialog's tracing one-to-one box or IsPrintOneToOne, and only ever hides the
        /// linked image when tracing is unchecked.
        /// </summary>
        public void PrintMeasurements(string tempImageFile, string patientID, int timepoint, string analysis, bool printPreview, bool showWiggle, bool showColor)
        {
            ctrl.SetLayoutMode(EditingMode.Layouts_2D);
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            string path = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Check for Defautl Layout
            string filePath = MisarioLayoutPath.GetPathFromLayoutName("Default Measurements");
            if (!File.Exists(filePath))
            {
                ctrl.CreateDefaultMeasurementsTemplate();
            }
            else
            {
                // Load default measurements template
                ctrl.LoadPageLayoutTemplate(filePath, "Default Measurements");
            }

            // Load ceph tracing (if any) from specified image
            // and check box to include in image
            ReportCephMeasurementsList[] cephList = ctrl.GetPageList()[0].GetMeasurementListObjects();
            // Both a measurement list on the page and an existing image file are required before
            // the footer is read.
            if (cephList.Length > 0 && File.Exists(tempImageFile))
            {
                MisarioImageFooterInfo fInfo = new MisarioImageFooterInfo(tempImageFile);
                if (fInfo.ImageHasCephData())
                {
                    // Set up the auto
                    bool gender = (VeltalorPatientInfoStrings.Get().Gender.ToLower().StartsWith("m")) ? (false) : (true);
                    DateTime birthdate = VeltalorPatientInfoStrings.Get().BirthDate;
                    int norm = VeltalorPatientInfoStrings.Get().Norm;
                    string digibin = ZalneDor.GetIniString("Environment", "DIGI", "");
                    if (Directory.Exists(digibin))
                    {
                        Patient pat = Patient.GetPatient(patientID);
                        DateTime tpdate = pat.GetTimepointDateAtIndex(timepoint);

                        CephWrap imageData = new CephWrap(new CephPatientInfo(birthdate, tpdate, gender, norm), tempImageFile, digibin);
                        imageData.AnalysisName = analysis;

                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        ZalneDor.GetIniSection("Lateral Xray Primary Tracings", out dic);
                        imageData.LoadIniSettings(dic);
                        int precision = ZalneDor.GetIniInt("defaults", "MeasWndNumDisplayPrec", 1);

                        cephList[0].CephData = imageData;
                        cephList[0].ShowWiggle = showWiggle;
                        cephList[0].NumbersDecimalPoints = precision;
                        cephList[0].AllowPageSplit = true;
                        cephList[0].UseColors = showColor;

                        // Look for linked image, set path, align tracing ctr, set vis to true
                        if (cephList[0].LinkedImageGuid != System.Guid.Empty)
                        {
                            ReportImage[] imagelist = ctrl.GetPageList()[0].GetImageObjects();
                            foreach (ReportImage i in imagelist)
                            {
                                if (i.ID.Equals(cephList[0].LinkedImageGuid))
                                {
                                    // Turning off clipping to the border happens only in this
                                    // overload.
                                    i.ClipToBorder = false;
                                    i.MisarioPatientID = patientID;
                                    i.MisarioPatientTimepoint = timepoint;
                                    i.SetCustomImagePath(tempImageFile);
                                    if (i.HasCephData)
                                    {
                                        i.GetCephData().AnalysisName = analysis;
                                        i.GetCephData().LoadCephData();
                                        i.GetCephData().ShowImage = false;
                                    }
                                    i.Draw11 = true;
                                    i.AlignTracingOffsetToControl(TracingAlignment.TOOTH_POINT_1);
                                }//if found guid
                            }//imagelists
                        }
                    }// no digi path
                    else
                    {
                        MessageBox.Show("Unable to load ceph tracing. Cannot locate bin path");
                    }
                }// checking for ceph data
            }// Checking for CephMeasurements Lists on the page

            // Cleared after the loading edits so they do not trigger a save prompt on close.
            ctrl.TemplateChanged = false;
            // Always include annotations
            bool annotationsVisible = ZalneDor.GetIniBool("Defaults", "ShowAnnotations", true, false);

            // Show Anonymizers from ini
            bool showAnonymizers = ZalneDor.GetIniInt("Defaults", "ShowAnonymizerBars", 1, false) == 1;

            ctrl.SetShowAnnotations(annotationsVisible);
            ctrl.SetShowAnonymizers(showAnonymizers);

            CustomPrintDialog cpd;
            if (!printPreview)
            {
                cpd = new CustomPrintDialog(CustomDialogType.InlcudeTracingAndPreview, PrintButtonClicked);
                cpd.PrintPreview = printPreview;

                if (cpd.ShowDialog(this.Handle) == DialogResult.OK)
                {
                    IsPrintPreview = cpd.PrintPreview;

                    // Check for show or hide tracing
                    if (!cpd.PrintTracing)
                    {
                        ReportImage[] imagelist = ctrl.GetPageList()[0].GetImageObjects();
                        foreach (ReportImage i in imagelist)
                        {
                            if (i.ID.Equals(cephList[0].LinkedImageGuid))
                            {
                                i.Visible = false;
                            }
                        }
                    }
                    if (!cpd.PrintPreview)
                    {
                        ctrl.PrintReport(cpd.PrinterSettings);

                    }
                }
                // user clicked cancel don't do anything
            }
            else // just load templates for preview
            {
                IsPrintPreview = true;
            }
        }

        /// <summary>
        /// Loads or creates the Default Treatment Simulation layout and points its first default
        /// image at the given file. Each ledger on page 0 is filled from that image, then the
        /// method previews or prints.
        /// </summary>
        public void PrintTreatmentSimulation(string tempFilePath, string patientID, int timepoint, int analysisID, bool showOPs, bool make1to1, bool printPreview)
        {
            ctrl.SetLayoutMode(EditingMode.Layouts_2D);
            ctrl.SetPatient(patientID, timepoint);
            VeltalorPatientInfoStrings.Get().PatientID = patientID;
            VeltalorPatientInfoStrings.Get().TP = timepoint;
            string path = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Check for Default Layout
            string filePath = MisarioLayoutPath.GetPathFromLayoutName("Default Treatment Simulation");
            if (!File.Exists(filePath))
            {
                ctrl.CreateDefaultTreatmentSimulationTemplate();
            }
            else
            {
                // Load default measurements template
                ctrl.LoadPageLayoutTemplate(filePath, "Default Treatment Simulation");
            }

            // Seach for default image. If found set path and 1 to 1
            ReportImage defImage = null;
            ReportImage[] imageList = ctrl.GetPageList()[0].GetImageObjects();
            foreach (ReportImage p in imageList)
            {
                if (p.DefaultType == DefaultLayoutImageDesignation.Default)
                {
                    defImage = p;
                    break;
                }
            }

            // When no image is marked Default, no image path is set and no ledger is loaded.
            if (defImage != null)
            {
                defImage.MisarioImageType = null;
                defImage.MisarioPatientID = patientID;
                defImage.MisarioPatientTimepoint = timepoint;
                defImage.SetCustomImagePath(tempFilePath);
            }

            // Seach for ledger. Set image path and setup ledger.
            IEnumerable<ReportObjectBase> ledgerList = ctrl.GetPageList()[0].GetObjectsOfType(typeof(ReportTxSimLedger));
            // The page is asked only for ReportTxSimLedger objects, so the foreach cast holds.
            // Each ledger reads the default image's loaded path and the showOPs flag.
            foreach (ReportTxSimLedger ledger in ledgerList)
            {
                if (defImage != null)
                {
                    ledger.LoadTxSimInfo(defImage.LoadedImagePath, showOPs);
                }
            }

            ctrl.TemplateChanged = false;

            // In preview, the one-to-one drawing comes straight from make1to1. When printing, the
            // dialog opens with make1to1 ticked and the user's final choice is applied.
            if (printPreview)
            {
                IsPrintPreview = true;
                if (defImage != null)
                {
                    defImage.Draw11 = make1to1;
                }
            }
            else
            {
                CustomPrintDialog cpd = new CustomPrintDialog(CustomDialogType.OneToOneAndPreview);
                cpd.PrintPreview = printPreview;
                cpd.PrintOneToOne = make1to1;

                if (cpd.ShowDialog(this.Handle) == DialogResult.OK)
                {
                    IsPrintPreview = cpd.PrintPreview;
                    if (defImage != null)
                    {
                        defImage.Draw11 = cpd.PrintOneToOne;
                    }
                    if (!cpd.PrintPreview)
                    {
                        ctrl.PrintReport(cpd.PrinterSettings);
                    }
                }
                // user clicked cancel don't do anything
            }
        }

        //////// Superimpositions

        public void ClearSuperimpositions()
        {
            // Empties the list but keeps it allocated, so a later PrintSuperimpositions still
            // loads the layout, just with no tracings.
            if (_SuperimposedTracings != null)
            {
                _SuperimposedTracings.Clear();
            }
        }

        /// <summary>
        /// Adds a tracing with no free-form offset and no rotation.
        /// </summary>
        public void AddSuperimposedTracing(string patID, int timepoint, int type, int view, int argbColor)
        {
            AddSuperimposedTracing(patID, timepoint, type, view, argbColor, 0f, 0f, 0f);
        }

        public void AddSuperimposedTracing(string patID, int timepoint, int type, int view, int argbColor, float freeFormOffsetX, float freeFormOffsetY, float freeFormRotation)
        {
            if (_SuperimposedTracings == null)
            {
                _SuperimposedTracings = new List<SuperimposeTracingInfo>();
            }
            SuperimposeTracingInfo tracing = new SuperimposeTracingInfo();
            tracing.PatientID = patID;
            tracing.Timepoint = timepoint;
            tracing.ImageType = type;
            tracing.ImageView = view;
            tracing.FreeFormOffset = new PointF(freeFormOffsetX, freeFormOffsetY);
            tracing.FreeFormRotation = freeFormRotation;

            // FromWin32 reads the value as a Win32 COLORREF with red in the low byte, so 0x0000FF
            // gives red, not the blue that an ARGB reading would give.
            tracing.TracingColor = ColorTranslator.FromWin32(argbColor);
            // Tracings are kept in the order they were added and applied to the image in that
            // order.
            _SuperimposedTracings.Add(tracing);
        }

        /// <summary>
        /// Needs at least one earlier AddSuperimposedTracing call. It loads or creates the Default
        /// Superimposition layout and overlays every stored tracing on its first default image,
        /// then previews or prints.
        /// </summary>
        public void PrintSuperimpositions(string patID, int currentTP, string analysis, int alignID, int alignLineStartID, int alignLineEndID, bool printPreview)
        {
            ctrl.SetLayoutMode(EditingMode.Layouts_2D);
            if (_SuperimposedTracings != null)
            {
                ctrl.SetPatient(patID, currentTP);
                VeltalorPatientInfoStrings.Get().PatientID = patID;
                VeltalorPatientInfoStrings.Get().TP = currentTP;
                string path = ZalneDor.GetLayoutsFolder();
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Check for Def Layout, else load or create
                string filePath = MisarioLayoutPath.GetPathFromLayoutName("Default Superimposition");
                if (!File.Exists(filePath))
                {
                    // A missing layout is built from the general default template under the
                    // superimposition name instead of asking the user.
                    ctrl.CreateDefaultTemplate("Default Superimposition");
                }
                else
                {
                    // Load default template
                    ctrl.LoadPageLayoutTemplate(filePath, "Default Superimposition");
                }

                // Search for default image. Setup superimposition
                ReportImage defImage = null;
                ReportImage[] imageList = ctrl.GetPageList()[0].GetImageObjects();
                foreach (ReportImage p in imageList)
                {
                    if (p.DefaultType == DefaultLayoutImageDesignation.Default)
                    {
                        defImage = p;
                        break;
                    }
                }

                if (defImage != null)
                {
                    defImage.MisarioImageType = null;
                    defImage.MisarioPatientID = patID;
                    defImage.MisarioPatientTimepoint = currentTP;
                    // The image's earlier overlays are cleared first. The stored list is not, so
                    // calling this again without ClearSuperimpositions reuses the same tracings.
                    defImage.ClearSuperimpositions();
                    foreach (SuperimposeTracingInfo info in _SuperimposedTracings)
                    {
                        defImage.AddSuperimposition(info);
                    }
                    // The alignment always uses MultiViewSuperimposition.DEFAULT, and the image is
                    // drawn one-to-one.
                    defImage.Superimposition.SetMultiViewAlignment(MultiViewSuperimposition.DEFAULT);
                    defImage.Draw11 = true;
                }

                ctrl.TemplateChanged = false;

                // With printPreview set, the control only switches to preview mode. Otherwise the
                // dialog decides: Cancel does nothing, and OK prints unless preview was chosen.
                if (!printPreview)
                {
                    CustomPrintDialog cpd = new CustomPrintDialog(CustomDialogType.OneToOneAndPreview);
                    cpd.PrintPreview = printPreview;

                    if (cpd.ShowDialog(this.Handle) == DialogResult.OK)
                    {
                        IsPrintPreview = cpd.PrintPreview;
                        if (!cpd.PrintPreview)
                        {
                            ctrl.PrintReport(cpd.PrinterSettings);
                        }
                    }
                    //// user clicked cancel don't do anything
                }
                else // just load templates for preview
                {
                    IsPrintPreview = true;
                }
            }
        }

        //////// API Interop

        /// <summary>
        /// Clear the report placeholder and setup the drawing area for adding images.
        /// </summary>
        public void InitImageTransfer()
        {
            // Forwards to the control, which clears the placeholder and prepares to accept images.
            ctrl.InitImageTransfer();
        }

        /// <summary>
        /// Add image with the specified bitmap and dpi.
        /// </summary>
        public void AddImage(IntPtr bmpHandle, int DPI, Veltalor3DImageType type, SlicePositionRuler sliceRuler)
        {
            // Both AddImage overloads forward the image, its DPI, its 3D image type and the slice
            // ruler unchanged to the control, one from a bitmap handle and one from a file path.
            ctrl.AddImage(bmpHandle, DPI, type, sliceRuler);
        }

        public void AddImage(string imagePath, int DPI, Veltalor3DImageType type, SlicePositionRuler sliceRuler)
        {
            ctrl.AddImage(imagePath, DPI, type, sliceRuler);
        }

        public void AddSliceSet(IntPtr[] bmpHandles, int firstSliceIndex, int DPI, Veltalor3DImageType type, string[] leftAnnotations, string[] rightAnnotations, string[] centerAnnotations)
        {
            // Both AddSliceSet overloads forward to the control's AddImageGroup with the first
            // slice index and the three annotation arrays unchanged.
            ctrl.AddImageGroup(bmpHandles, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations);
        }

        public void AddSliceSet(string[] imagePaths, int firstSliceIndex, int DPI, Veltalor3DImageType type, string[] leftAnnotations, string[] rightAnnotations, string[] centerAnnotations)
        {
            ctrl.AddImageGroup(imagePaths, firstSliceIndex, DPI, type, leftAnnotations, rightAnnotations, centerAnnotations);
        }

        /// <summary>
        /// Transfer images from the cache to the report. Draws to preview if needed.
        /// </summary>
        public void FillReportFromCache()
        {
            // Forwards to the control, which moves the cached images into the report.
            ctrl.FillReportFromCache();
        }

        /// <summary>
        /// Shows the last imagesAdded images in the control's cache. With 10 cached and 3 added,
        /// indexes 7, 8 and 9 are shown. With more added than cached, nothing is shown; with 0
        /// added, the loop is skipped but an empty notice still appears.
        /// </summary>
        public void ShowNotifyDialog(int imagesAdded)
        {
            ImageNotifyDialog d = new ImageNotifyDialog();
            int startImage = ctrl.ImageCache.Images.Count - imagesAdded;
            if (startImage >= 0)
            {
                for (; startImage < ctrl.ImageCache.Images.Count; startImage++)
                {
                    d.AddImage(ctrl.ImageCache.Images[startImage].Image);
                }

                // Places the notice so its bottom-right corner sits at the primary screen's
                // working-area width and height, then shows it and starts its fade.
                d.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - d.Width, Screen.PrimaryScreen.WorkingArea.Height - d.Height);
                d.Show();
                d.Fade();
            }
        }

        /// <summary>
        /// Called whenever the window is resized so that the WorkArea stetches out across the entire window
        /// </summary>
        private void RalraRixReportDialog_Resize(object sender, EventArgs e)
        {
            // Keeps the control the same size as the client area on every resize and repaints it.
            ctrl.Width = this.ClientRectangle.Width;
            ctrl.Height = this.ClientRectangle.Height;
            ctrl.Invalidate();
        }

        /// <summary>
        /// Asks before a missing built-in layout is created. Single and SideBySide jobs are shown
        /// under display names that differ from the internal layout names, while other jobs show
        /// LayoutName as it is. The method returns false only when the user answers No.
        /// </summary>
        private bool CheckConversionUserChoice(PrintImageInfo printInfo)
        {
            string layoutName = printInfo.LayoutName;

            if (printInfo.PrintJobType == PrintImageInfo.JobType.Single)
            {
                layoutName = "Single Image";
            }
            else if (printInfo.PrintJobType == PrintImageInfo.JobType.SideBySide)
            {
                if (printInfo.SbSVertical)
                {
                    layoutName = "Side By Side Vertical";
                }
                else
                {
                    layoutName = "Side By Side";
                }
            }

            string msg = String.Format("PLEASE READ: You are about to convert layout \"{0}\" to the new, shared layout system.  If you have a preferred copy of this layout on a different computer, you should convert from that computer instead. You can do this by simply printing the layout for the first time on v11.5 or later from the preferred computer.\n\nNote also that after converting the layout, you should go to the menu option \"Edit | Edit Layouts\" to verify/adjust this newly converted layout.\n\nConvert layout {1} from this computer now?", layoutName, layoutName);
            if (MessageBox.Show(msg, "Convert Layout?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return false;
            }
            return true;
        }

        // Progress dialog handling
        public ProgressDialog GetProgressDialog()
        {
            // Both progress-dialog members pass straight through to the control.
            return ctrl.GetProgressDialog();
        }
        public void CloseProgressDialog()
        {
            ctrl.CloseProgressDialog();
        }

        #endregion

        /// <summary>
        /// KeyPreview is on, so the form sees key presses before the focused child and passes every
        /// one of them to the control.
        /// </summary>
        private void RalraRixReportDialog_KeyDown(object sender, KeyEventArgs e)
        {
            ctrl.HandleKeyDown(e);
        }

        private void RalraRixReportDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Whenever the window becomes visible by any route, the tray icon is hidden. A hide
            // does nothing here, which leaves the icon that OnClosing shows in place.
            if (Visible && notifyReports != null)
            {
                notifyReports.Visible = false;
            }
        }

    }
}
