/*
 * Shows the Win32 common print dialog through PrintDlg, seeded with printer settings remembered
 * from an earlier run, and places a custom option panel inside it through a hook procedure.
 * ShowDialog picks the layout's printer if it is installed, otherwise the system default. It then
 * restores saved settings from either a binary DEVMODE file or an XML-serialized PrinterSettings
 * file, runs the dialog, and on OK writes the chosen settings back as XML. PrintHookProcImpl uses
 * WM_INITDIALOG to enlarge the dialog, lay out and seed the panel and reparent it, and uses
 * WM_DESTROY to read copies and collate back on older Windows versions. After the dialog closes,
 * ReadExtendedValues copies the panel's choices into the public properties and, when settings
 * reading is on, saves them to an options file that InitExtendedControls reads on the next run.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using WinConstants = Imaging.Reports.PrintDialog.WndMsg;


namespace Imaging.Reports.PrintDialog
{
    class CustomPrintDialog
    {
        /// <summary>
        /// Rebuilt on every ShowDialog call. It goes to PrintDlg and brings back the flags, copies
        /// and the DEVMODE/DEVNAMES handles.
        /// </summary>
        private PRINTDLG _PrintDlgStruct;
        /// <summary>
        /// Created by GetExtensionControl to match _DialogType and then reused for later dialogs on
        /// this instance. It stays null for dialog types that have no panel.
        /// </summary>
        private Control _ExtensionControl;
        /// <summary>
        /// The owner window passed to ShowDialog. GetWindowRect converts the dialog's own rectangle
        /// into this window's client coordinates.
        /// </summary>
        private IntPtr _ParentHandle = IntPtr.Zero;
        /// <summary>
        /// Captured in WM_INITDIALOG. All later control lookups and coordinate conversions for
        /// dialog children go through it.
        /// </summary>
        private IntPtr _PrintDialogHandle = IntPtr.Zero;

        private PrinterSettings _PrinterSettings = new PrinterSettings();
        /// <summary>
        /// Copies and collate are kept here for Windows versions below 5.2. There the hook writes
        /// them into the dialog's controls and reads them back in WM_DESTROY.
        /// </summary>
        private int _PrintCopies = 1;
        private bool _Collate;
        /// <summary>
        /// An empty string means the layout names no printer, and the system default is used.
        /// </summary>
        private string _PrinterNameOnLayout = "";
        /// <summary>
        /// Turns on both restoring panel options from the options file and saving them to it.
        /// </summary>
        private bool _ReadSettings = false;
        private bool _PrintOneToOne = false;
        private bool _PrintPreview = false;

        private bool _PrintTracing = true;
        private bool _PrintTracing1to1 = false;

        /// <summary>
        /// When the options file is read for a one-to-one dialog, this alone decides whether
        /// one-to-one starts checked. The saved value is ignored.
        /// </summary>
        private bool _ForceOneToOne = false;

        private CustomDialogType _DialogType = CustomDialogType.OneToOneAndPreview;


        public CustomPrintDialog()
        {
        }

        public CustomPrintDialog(CustomDialogType dialogType)
        {
            _DialogType = dialogType;
        }

        public CustomPrintDialog(CustomDialogType dialogType, bool readSettings)
        {
            _DialogType = dialogType;
            _ReadSettings = readSettings;
        }

        public int PrintCopies
        {
            get { return _PrintCopies; }
            set { _PrintCopies = value; }
        }

        public bool Collate
        {
            get { return _Collate; }
            set { _Collate = value; }
        }

        public PrinterSettings PrinterSettings
        {
            get { return _PrinterSettings; }
        }

        public bool PrintOneToOne
        {
            get { return this._PrintOneToOne; }
            set { this._PrintOneToOne = value; }
        }

        public bool PrintPreview
        {
            get { return this._PrintPreview; }
            set { this._PrintPreview = value; }
        }

        public  bool PrintTracing
        {
            get { return this._PrintTracing; }
            set { this._PrintTracing = value; }
        }

         public bool PrintTracing1to1
        {
            get { return this._PrintTracing1to1; }
            set { this._PrintTracing1to1 = value; }
        }

         public bool ForceOneToOne
         {
             get { return this._ForceOneToOne; }
             set { this._ForceOneToOne = value; }
         }

        /// <summary>
        /// Printer name specified by the layout
        /// </summary>
        public string PrinterNameOnLayout
        {
            get { return this._PrinterNameOnLayout; }
            set { this._PrinterNameOnLayout = value; }
        }


        /// <summary>
        /// Probes by assigning each installed printer name in turn to one scratch PrinterSettings.
        /// It returns the first printer whose IsDefaultPrinter is true, or an empty string when
        /// none is, for example when no printers are installed.
        /// </summary>
        private string GetDefaultPrinter()
        { 
            PrinterSettings OurPrinterSettings = new PrinterSettings();
            foreach (string strPrinter in PrinterSettings.InstalledPrinters)
            {
                OurPrinterSettings.PrinterName = strPrinter;
                if(OurPrinterSettings.IsDefaultPrinter)
                {
                    return strPrinter;                    
                }
            }
                return string.Empty;
        }


        /// <summary>
        /// Used to check that the saved DEVMODE bytes fit in the global memory block before they
        /// are copied in.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern UIntPtr GlobalSize(IntPtr hMem);

        /// <summary>
        /// Uses an ordinal, case-sensitive comparison against each installed printer name. A name
        /// that differs only in case counts as not installed.
        /// </summary>
        private bool DoesPrinterExist(string pname)
        {
            foreach (string strPrinter in PrinterSettings.InstalledPrinters)
            {
                if (pname == strPrinter)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns OK when PrintDlg reports success and Cancel otherwise. ReadExtendedValues runs
        /// in both cases, before the result is returned.
        /// </summary>
        public DialogResult ShowDialog(IntPtr ownerHandle)
        {
            // Three files in local application data: the binary DEVMODE settings, a crash marker,
            // and the XML settings.
            string printerDetails = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\MisarioPrinterSettings.bin";
            String PrintInfo_Error = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\MisarioPrinterSettings.err";
            string printerDetailsXml = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\MisarioPrinterSettings.xml";

            _ParentHandle = ownerHandle;
            string PrinterName="";

            bool printerBinDetailsExists = false;
            if (File.Exists(printerDetails))
            {
                printerBinDetailsExists = true;
            }

            bool printerXmlDetailsExists = false;
            if (File.Exists(printerDetailsXml))
            {
                printerXmlDetailsExists = true;
            }

            // A leftover marker means an earlier DEVMODE copy never finished. The binary restore
            // is skipped this time and the marker removed, so one bad file cannot crash every run.
            if (File.Exists(PrintInfo_Error))
            {
                File.Delete(PrintInfo_Error);
                printerBinDetailsExists = false;
            }
        
            _PrinterSettings = new PrinterSettings();

            //if the layout specifies a printername,we should use it if the printer is installed on the system
            //else just use the default printer name

            if (_PrinterNameOnLayout != "")
            {
                // The layout printer is used when installed, otherwise the default. The same
                // selection is repeated inside the binary restore below.
                _PrinterSettings.PrinterName = this._PrinterNameOnLayout;

                if (!(DoesPrinterExist(_PrinterSettings.PrinterName)))
                {
                    //printer specified doesn't exist, so use the default
                    _PrinterSettings.PrinterName = GetDefaultPrinter();
                }
            }
            else
            {
                //no printer specified in the layhout, so use the default
                _PrinterSettings.PrinterName = GetDefaultPrinter();
            }




            // The binary file is used only when no XML file exists. Once the XML file is written
            // after an OK, it takes over for good.
            if (printerBinDetailsExists)
            {
                try
                {
                    if (!printerXmlDetailsExists)
                    {
                        // File layout: a length-prefixed printer name as written by BinaryWriter,
                        // followed by raw DEVMODE bytes up to the end of the file.
                        using (BinaryReader reader = new BinaryReader(new FileStream(printerDetails, FileMode.Open)))
                        {
                            PrinterName = reader.ReadString();

                            long len = reader.BaseStream.Length;
                            long pos = reader.BaseStream.Position;

                            // The remaining bytes are the DEVMODE. Example: in a 1000-byte file
                            // holding a 19-character ASCII name (1 length byte plus 19 bytes),
                            // this reads 980 bytes.
                            byte[] bArr = reader.ReadBytes((int)(len - pos));

                            //if the layout specifies a printername,we should use it if the printer is installed on the system
                            //else just use the default printer name

                            if (_PrinterNameOnLayout != "")
                            {
                                _PrinterSettings.PrinterName = this._PrinterNameOnLayout;

                                if (!(DoesPrinterExist(_PrinterSettings.PrinterName)))
                                {
                                    //printer specified doesn't exist, so use the default
                                    _PrinterSettings.PrinterName = GetDefaultPrinter();
                                }
                            }
                            else
                            {
                                //no printer specified in the layhout, so use the default
                                _PrinterSettings.PrinterName = GetDefaultPrinter();
                            }

                            // The existence check applies to the printer chosen from the layout or
                            // default. The name read from the file is only shown in the message.
                            if (!DoesPrinterExist(_PrinterSettings.PrinterName))
                            {
                                System.Windows.Forms.MessageBox.Show("Previously configured printer does not exist.\n" + PrinterName);
                                _PrinterSettings.PrinterName = GetDefaultPrinter();
                            }
                            else
                            {
                                //If there is a crash in the test DLL, a stub file is created to indicate this. This will save us from the crash, when this application launches this cod again. 
                                File.Create(PrintInfo_Error).Close();

                                // The marker created just above stays on disk if the unmanaged
                                // copy below brings the process down. The next run then skips this
                                // restore.
                                IntPtr handleHDevmode = _PrinterSettings.GetHdevmode(_PrinterSettings.DefaultPageSettings);
                                IntPtr pHDevmode = Win32.GlobalLock(handleHDevmode);
                                // The bytes are copied only when they fit in the locked block. A
                                // larger saved DEVMODE is skipped, but the block is still unlocked
                                // and applied.
                                if ((ulong)bArr.Length <= GlobalSize(handleHDevmode).ToUInt64())
                                {
                                    for (int i = 0; i < bArr.Length; ++i)
                                    {
                                        Marshal.WriteByte(pHDevmode, i, bArr[i]);
                                    }
                                }
                                Win32.GlobalUnlock(handleHDevmode);

                                _PrinterSettings.SetHdevmode(handleHDevmode);

                                //if the layout specifies a printername,we should use it if the printer is installed on the system
                                //else just use the default printer name

                                if (_PrinterNameOnLayout != "")
                                {
                                    _PrinterSettings.PrinterName = this._PrinterNameOnLayout;

                                    if (!(DoesPrinterExist(_PrinterSettings.PrinterName)))
                                    {
                                        //printer specified doesn't exist, so use the default
                                        _PrinterSettings.PrinterName = GetDefaultPrinter();
                                    }
                                }
                                else
                                {
                                    //no printer specified in the layhout, so use the default
                                    _PrinterSettings.PrinterName = GetDefaultPrinter();
                                }

                                // Reaching here means the copy completed, so the crash marker is
                                // removed.
                                File.Delete(PrintInfo_Error);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Just ignore it. We will show the print dialog
                    _PrinterSettings = new PrinterSettings();
                    // Any failure discards the settings built so far, including the layout printer
                    // choice. The default printer is selected only if the name had already been
                    // read from the file.
                    if (PrinterName != "")
                    {
                        _PrinterSettings.PrinterName = GetDefaultPrinter();
                    }
                }
            }

            if (printerXmlDetailsExists)
            {
                try
                {
                    // Read as UTF-16, matching how the file is written after OK.
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(printerDetailsXml, System.Text.Encoding.Unicode))
                    {
                        string readData = sr.ReadToEnd();

                        System.Xml.XmlTextReader xmlstringreader = new System.Xml.XmlTextReader(
                            new System.IO.StringReader(readData));
                        // No external DTDs or entities are fetched while this file is parsed.
                        xmlstringreader.XmlResolver = null;

                        System.Xml.Serialization.XmlSerializer serial = new
                            System.Xml.Serialization.XmlSerializer(typeof(System.Drawing.Printing.PrinterSettings));

                        _PrinterSettings = (PrinterSettings)serial.Deserialize(xmlstringreader);
                        // The layout printer overrides the saved name even when it is not
                        // installed. The check below then falls back to the default in that case.
                        if (_PrinterNameOnLayout != "")
                        {
                            _PrinterSettings.PrinterName = this._PrinterNameOnLayout;
                        }

                        if (!DoesPrinterExist(_PrinterSettings.PrinterName))
                        {
                            _PrinterSettings.PrinterName = GetDefaultPrinter();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure keeps the settings chosen above and only shows a message.
                    // The inner exception is preferred because XmlSerializer wraps the underlying
                    // error.
                    System.Windows.Forms.MessageBox.Show((ex.InnerException ?? ex).Message, "Printing Error");
                }
            }


            _PrintDlgStruct = new PRINTDLG();
            _PrintDlgStruct.Flags |= PrintDlgFlags.DISABLEPRINTTOFILE;
            // PrintDlg requires lStructSize to equal the marshalled size of the structure.
            _PrintDlgStruct.lStructSize = Marshal.SizeOf(_PrintDlgStruct);
            _PrintDlgStruct.hwndOwner = ownerHandle;
            // ENABLEPRINTHOOK makes PrintDlg call lpfnPrintHook, which is how the panel gets
            // added. NOPAGENUMS removes the page-range choice.
            _PrintDlgStruct.Flags = PrintDlgFlags.HIDEPRINTTOFILE | PrintDlgFlags.ENABLEPRINTHOOK | PrintDlgFlags.NOPAGENUMS;
            // The delegate is stored in a field of _PrintDlgStruct, which this object holds, so it
            // stays reachable while native code calls it.
            _PrintDlgStruct.lpfnPrintHook = new PrintHookProc(this.PrintHookProcImpl);


            try
            {
                _PrinterSettings.GetHdevmode();
                // Seeds the dialog with the chosen printer and its DEVMODE. When no handle is
                // available, the dialog opens with its own defaults.
                if (_PrinterSettings.GetHdevmode() != IntPtr.Zero)
                {
                    _PrintDlgStruct.hDevMode = _PrinterSettings.GetHdevmode();
                    _PrintDlgStruct.hDevNames = _PrinterSettings.GetHdevnames();
                }
            }
            catch (NotImplementedException)
            {
                // Mono's System.Drawing has no DEVMODE: the dialog opens with its default printer.
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error : " + ex.Message);
            }

            // These values are what the hook writes into the copies and collate controls on
            // Windows versions below 5.2.
            PrintCopies = _PrinterSettings.Copies;
            Collate = _PrinterSettings.Collate;

            // Blocks until the dialog closes, so the hook's WM_DESTROY handling has run before the
            // code below reads the copies and collate values.
            bool retVal = Win32.PrintDlg(_PrintDlgStruct);
            if (retVal)
            {
                // Without handles given (Mono, above) none come back and the settings stay as set.
                if (_PrintDlgStruct.hDevNames != IntPtr.Zero)
                {
                    _PrinterSettings.SetHdevnames(_PrintDlgStruct.hDevNames);
                    _PrinterSettings.SetHdevmode(_PrintDlgStruct.hDevMode);
                }

                //if OS is Vista and above, use the collate and copies flag set in PRINTDLG
                //otherwise, use the values retrieved from custom controller
                if (IsWinOSGreaterThanXP())
                {
                    // On version 5.2 and above, PrintDlg reports collate in Flags and the copy
                    // count in Copies.
                    if ((_PrintDlgStruct.Flags & PrintDlgFlags.COLLATE) == PrintDlgFlags.COLLATE)
                    {
                        _PrinterSettings.Collate = true;
                    }
                    else
                    {
                        _PrinterSettings.Collate = false;
                    }

                    _PrinterSettings.Copies = _PrintDlgStruct.Copies;
                }
                else
                {
                    // Below 5.2, these are the values the hook read from the dialog's controls in
                    // WM_DESTROY.
                    _PrinterSettings.Collate = Collate;
                    _PrinterSettings.Copies = (short)PrintCopies;
                }

                _PrinterSettings.PrintFileName = "Not Applicable";




                // Mono leaves Duplex at 0, which is no Duplex value and cannot be serialized.
                if (!Enum.IsDefined(typeof(Duplex), _PrinterSettings.Duplex))
                    _PrinterSettings.Duplex = Duplex.Default;
                // Overwrites the XML settings file as UTF-16. The next ShowDialog reads this file,
                // and its presence also makes the binary file be ignored.
                using (StringWriter sw = new StringWriter())
                {
                    XmlSerializer ser = new XmlSerializer(typeof(PrinterSettings));
                    ser.Serialize(sw, _PrinterSettings);
                    // Convert the Xml data to a string.
                    string data = sw.ToString();
                    using (StreamWriter sww = new StreamWriter(printerDetailsXml, false, System.Text.Encoding.Unicode))
                    {
                        sww.Write(data);
                    }
                }
            }

           

            // Runs on both OK and Cancel, so the panel's options are captured, and saved if
            // enabled, even when printing is cancelled.
            ReadExtendedValues();

            if (!retVal)
            {
                return DialogResult.Cancel;
            }
            else
            {
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns zero for every message, so the dialog's default processing always continues.
        /// </summary>
        internal IntPtr PrintHookProcImpl(IntPtr hPrintDlgWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            switch (msg)
            {
                case WinConstants.WM_INITDIALOG:
                    {
                        Control ctrl = this.GetExtensionControl();
                        this._PrintDialogHandle = hPrintDlgWnd;
                        Rectangle rc = new Rectangle();
                        GetWindowRect(this._PrintDialogHandle, ref rc);
                        // Grows the dialog by the panel height plus a 20-pixel margin. For
                        // example, an 80-pixel panel adds 100 pixels.
                        rc.Height += (ctrl != null) ? (ctrl.Height + 20) : 0;
                        Win32.SetWindowPos(this._PrintDialogHandle, uint.MaxValue, rc.Left, rc.Top, rc.Width, rc.Height,
                            WndPos.SWP_SHOWWINDOW);
                        if (ctrl != null)
                        {
                            // Must run after _PrintDialogHandle is set, because the button lookups
                            // and the coordinate conversions in InitExtendedControls use it.
                            InitExtendedControls();

                            //
                            // Copy is put in a separate group on vista and above
                            //(and code will start failing if we interact with copies controls
                            if (!IsWinOSGreaterThanXP())
                            {
                                // Only below version 5.2 are the copies and collate controls
                                // written directly, using the values seeded in ShowDialog.
                                IntPtr handleToTxtCpy = Win32.GetDlgItem(this._PrintDialogHandle, 1154);
                                SetWindowTextRaw(handleToTxtCpy, this._PrintCopies.ToString());

                                IntPtr handleToIDC_COLLATE = Win32.GetDlgItem(this._PrintDialogHandle, 1041);
                                SetCheckBoxState(handleToIDC_COLLATE, this._Collate);
                            }

                            // Makes the panel a child of the dialog, so the client coordinates set
                            // in InitExtendedControls place it inside the dialog.
                            Win32.SetParent(ctrl.Handle, this._PrintDialogHandle);
                        }
                    }
                    break;

                // The dialog's controls still exist at WM_DESTROY, so the final copies and collate
                // values can be read here.
                case WinConstants.WM_DESTROY:
                    {
                        if (!IsWinOSGreaterThanXP())
                        {
                            IntPtr handleToTxtCpy = Win32.GetDlgItem(this._PrintDialogHandle, 1154);
                            string copy = GetWindowTextRaw(handleToTxtCpy);
                            // Empty or non-numeric text keeps the previous copy count.
                            int parsedCopies;
                            if (Int32.TryParse(copy, out parsedCopies))
                            {
                                this._PrintCopies = parsedCopies;
                            }

                            IntPtr handleToIDC_COLLATE = Win32.GetDlgItem(this._PrintDialogHandle, 1041);
                            this._Collate = IsCheckBoxChecked(handleToIDC_COLLATE);
                        }
                        break;
                    }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Uses exact GetType comparisons, so only these two panel types are read. The values land
        /// in the public properties for the caller.
        /// </summary>
        private void ReadExtendedValues()
        {
            if (_ExtensionControl != null)
            {
                if (_ExtensionControl.GetType() == typeof(PrintControl_OneToOnePreview))
                {
                    this.PrintPreview = ((PrintControl_OneToOnePreview)_ExtensionControl).PrintPreview;
                    this.PrintOneToOne = ((PrintControl_OneToOnePreview)_ExtensionControl).PrintOneToOne;
                }

                if (_ExtensionControl.GetType() == typeof(PrintControl_TracingPreview))
                {
                    this.PrintPreview = ((PrintControl_TracingPreview)_ExtensionControl).PrintPreview;
                    this.PrintTracing = ((PrintControl_TracingPreview)_ExtensionControl).ShowTracing;
                    this.PrintTracing1to1 = ((PrintControl_TracingPreview)_ExtensionControl).PrintTracingOneToOne;
                }
                // Saves the panel's options so the next dialog with settings reading on can
                // restore them in InitExtendedControls.
                if (_ReadSettings)
                {
                    if (_DialogType != CustomDialogType.NoControl)
                    {
                        // Create an XmlDocument object.
                        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                        // Create the PrinterOptions element
                        System.Xml.XmlElement xmlelemOption = xmldoc.CreateElement("PrinterOptions");

                        xmldoc.AppendChild(xmlelemOption);

                        // The casts rely on _ExtensionControl matching _DialogType, which holds
                        // when GetExtensionControl created it.
                        if (_DialogType == CustomDialogType.OneToOneAndPreview)
                        {
                            String strPrintOneToOnePreview;
                            System.Xml.XmlElement xmlelemX2YRatio = xmldoc.CreateElement("PrintOneToOne");
                            if (((PrintControl_OneToOnePreview)_ExtensionControl).PrintOneToOne)
                            {
                                strPrintOneToOnePreview = "true";
                            }
                            else
                            {
                                strPrintOneToOnePreview = "false";
                            }
                            xmlelemX2YRatio.InnerText = strPrintOneToOnePreview;
                            xmlelemOption.AppendChild(xmlelemX2YRatio);


                            String strPrintPreview;
                            System.Xml.XmlElement xmlelemPrintPreview = xmldoc.CreateElement("Preview");
                            if (((PrintControl_OneToOnePreview)_ExtensionControl).PrintPreview)
                            {
                                strPrintPreview = "true";
                            }
                            else
                            {
                                strPrintPreview = "false";
                            }
                            xmlelemPrintPreview.InnerText = strPrintPreview;
                            xmlelemOption.AppendChild(xmlelemPrintPreview);
                        }
                        else if (_DialogType == CustomDialogType.InlcudeTracingAndPreview)
                        {

                            String strPrintTracing;
                            System.Xml.XmlElement xmlelemShowTracing = xmldoc.CreateElement("ShowTracing");
                            if (((PrintControl_TracingPreview)_ExtensionControl).ShowTracing)
                            {
                                strPrintTracing = "true";
                            }
                            else
                            {
                                strPrintTracing = "false";
                            }

                            xmlelemShowTracing.InnerText = strPrintTracing;
                            xmlelemOption.AppendChild(xmlelemShowTracing);


                            String strPrintPreview;
                            System.Xml.XmlElement xmlelemPrintPreview = xmldoc.CreateElement("Preview");
                            if (((PrintControl_TracingPreview)_ExtensionControl).PrintPreview)
                            {
                                strPrintPreview = "true";
                            }
                            else
                            {
                                strPrintPreview = "false";
                            }

                            xmlelemPrintPreview.InnerText = strPrintPreview;
                            xmlelemOption.AppendChild(xmlelemPrintPreview);
                        }

                        // The file holds XML. Any existing copy is deleted and the whole file
                        // rewritten.
                        string fileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\MisarioPrinterOptions.bin";

                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }

                        // Save the document to a file and auto-indent the output.
                        xmldoc.Save(fileName);
                    }
                }
            }
        }

        //Function for validating xml - the xml is known to get corrupted if the application is forcibly closed
        private bool IsValidXML(string XMLFileName)
        {
            // Returns true only for an existing, well-formed XML file. A malformed file has its
            // attributes reset so a read-only flag cannot block deletion, is deleted, and false is
            // returned. Exceptions other than XmlException propagate.
            if (File.Exists(XMLFileName))
            {
                try
                {                   
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(XMLFileName);
                    return true;
                }
                catch (XmlException ex)
                {
                    //delete corrupt xml file
                    File.SetAttributes(XMLFileName, FileAttributes.Normal);
                    File.Delete(XMLFileName);

                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Called from WM_INITDIALOG only when a panel exists. It moves the OK and Cancel buttons
        /// down, places the panel, then seeds its options.
        /// </summary>
        private void InitExtendedControls()
        {
            Rectangle rc = new Rectangle();

            //Get the extended control height to shift down the OK, Cancel buttons
            int offset = _ExtensionControl != null ? _ExtensionControl.Height + 20 : 0;

            //Shift Down the OK and Cancel buttons
            IntPtr hDlgOK = Win32.GetDlgItem(this._PrintDialogHandle, 1);
            // GetWindowRect returns the button in dialog client coordinates. Each button keeps its
            // size and moves down by the offset.
            if (GetWindowRect(hDlgOK, ref rc))
            {
                Win32.MoveWindow(hDlgOK, rc.X, rc.Y + offset, rc.Width, rc.Height, true);
            }

            IntPtr hDlgCancel = Win32.GetDlgItem(this._PrintDialogHandle, 2);
            if (GetWindowRect(hDlgCancel, ref rc))
            {
                Win32.MoveWindow(hDlgCancel, rc.X, rc.Y + offset, rc.Width, rc.Height, true);
            }


            if (_ExtensionControl != null)
            {
                Rectangle extensionRc = new Rectangle();

                extensionRc.X = 10;
                // After the second lookup, rc holds the Cancel button's position from before it
                // moved, so the panel's top lines up with where Cancel was. If that lookup fails,
                // rc still holds the OK button's values.
                extensionRc.Y = rc.Y;
                extensionRc.Width = _ExtensionControl.Width;
                extensionRc.Height = _ExtensionControl.Height;

                Win32.MoveWindow(_ExtensionControl.Handle,
                    extensionRc.X, extensionRc.Y, extensionRc.Width, extensionRc.Height, true);

                switch (_DialogType)
                {
                    // One-to-one always starts unchecked here. Preview comes from the PrintPreview
                    // property.
                    case CustomDialogType.OneToOneAndPreview:
                        {
                            ((PrintControl_OneToOnePreview) _ExtensionControl).PrintPreview = this.PrintPreview;
                            ((PrintControl_OneToOnePreview) _ExtensionControl).PrintOneToOne = false;
                        }
                        break;

                    case CustomDialogType.InlcudeTracingAndPreview:
                        {
                            ((PrintControl_TracingPreview) _ExtensionControl).PrintPreview = this.PrintPreview;
                            ((PrintControl_TracingPreview) _ExtensionControl).ShowTracing = this.PrintTracing;
                            ((PrintControl_TracingPreview)_ExtensionControl).PrintTracingOneToOne = this.PrintTracing1to1;
                            ((PrintControl_TracingPreview) _ExtensionControl).Update();
                        }
                        break;
                }

                if (_ReadSettings)
                {
                    String fileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\MisarioPrinterOptions.bin";                    

                    // IsValidXML deletes a malformed file, so a corrupt options file is dropped
                    // and the values set above stand.
                    if ((File.Exists(fileName)) && IsValidXML(fileName))
                    {
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(fileName);

                        System.Xml.XmlElement root = doc.DocumentElement;
                        if (root != null)
                        {
                            if (_DialogType == CustomDialogType.OneToOneAndPreview)
                            {
                                if (!_ForceOneToOne)
                                {
                                    ((PrintControl_OneToOnePreview)_ExtensionControl).PrintOneToOne = false;
                                }
                                else
                                {
                                    ((PrintControl_OneToOnePreview)_ExtensionControl).PrintOneToOne = true;
                                }


                                System.Xml.XmlElement exPrintPreview = root["Preview"];
                                // Matches "true" without regard to case. A missing element or any
                                // other text means false.
                                if (exPrintPreview != null && exPrintPreview.InnerText.ToLower() == "true")
                                {
                                    ((PrintControl_OneToOnePreview) _ExtensionControl).PrintPreview = true;
                                }
                                else
                                {
                                    ((PrintControl_OneToOnePreview) _ExtensionControl).PrintPreview = false;
                                }
                            }
                            else if (_DialogType == CustomDialogType.InlcudeTracingAndPreview)
                            {
                                System.Xml.XmlElement exShowTracing = root["ShowTracing"];
                                if (exShowTracing != null && exShowTracing.InnerText.ToLower() == "true")
                                {
                                    ((PrintControl_TracingPreview) _ExtensionControl).ShowTracing = true;
                                }
                                else
                                {
                                    ((PrintControl_TracingPreview) _ExtensionControl).ShowTracing = false;
                                }

                                System.Xml.XmlElement exPrintPreview = root["Preview"];
                                if (exPrintPreview != null && exPrintPreview.InnerText.ToLower() == "true")
                                {
                                    ((PrintControl_TracingPreview) _ExtensionControl).PrintPreview = true;                                        
                                }
                                else
                                {
                                    ((PrintControl_TracingPreview) _ExtensionControl).PrintPreview = false;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns null for dialog types without a panel. In that case the hook adds nothing and
        /// the dialog keeps its normal size.
        /// </summary>
        private Control GetExtensionControl()
        {
            if (_ExtensionControl == null)
            {
                switch (_DialogType)
                {
                    case CustomDialogType.OneToOneAndPreview:
                        _ExtensionControl = new PrintControl_OneToOnePreview();
                        break;

                    case CustomDialogType.InlcudeTracingAndPreview:
                        _ExtensionControl = new PrintControl_TracingPreview();
                        break;
                }
            }
            return _ExtensionControl;
        }

        /// <summary>
        /// Converts the window's screen rectangle into client coordinates: the dialog's for its
        /// child controls, and the owner's for the dialog itself. It returns false only when an
        /// exception is thrown.
        /// </summary>
        private bool GetWindowRect(IntPtr hWnd, ref Rectangle lpRect)
        {
            bool retVal = false;
            
            try
            {
                RECT absRect = new RECT();
                Win32.GetWindowRect(hWnd, ref absRect);

                // Convert into client coordinates
                IntPtr ownerHandle = (hWnd != this._PrintDialogHandle) ? this._PrintDialogHandle : this._ParentHandle;

                POINT ptTopLeft = new POINT();
                ptTopLeft.X = absRect.left;
                ptTopLeft.Y = absRect.top;
                Win32.ScreenToClient(ownerHandle, ref ptTopLeft);

                POINT ptBotRight = new POINT();
                ptBotRight.X = absRect.right;
                ptBotRight.Y = absRect.bottom;
                Win32.ScreenToClient(ownerHandle, ref ptBotRight);

                lpRect.X = ptTopLeft.X;
                // Example: screen corners (300,200) and (375,223), with a client origin at screen
                // (250,150), give X 50, Y 50, width 75 and height 23.
                lpRect.Width = ptBotRight.X - ptTopLeft.X;
                lpRect.Y = ptTopLeft.Y;
                lpRect.Height = ptBotRight.Y - ptTopLeft.Y;

                retVal = true;
            }
            catch
            {

            }
            return retVal;
        }

        public static void SetCheckBoxState(IntPtr hwnd, bool bval)
        {
            uint checkVal = 0;
            if (bval)
            {
                checkVal = WinConstants.BST_CHECKED;
            }
            else
            {
                checkVal = WinConstants.BST_UNCHECKED;
            }
            Win32.SendMessage(hwnd, WinConstants.BM_SETCHECK, checkVal, 0u);
        }

        public static bool IsCheckBoxChecked(IntPtr hwnd)
        {
            // Only BST_CHECKED counts as true. Any other state, such as indeterminate, reads as
            // false.
            ushort stateValue = (ushort)Win32.SendMessage(hwnd, WinConstants.BM_GETCHECK, 0u, 0u);

            bool bval = false;

            if (stateValue == WinConstants.BST_CHECKED)
            {
                bval = true;
            }
            return bval;
        }

        private static Boolean IsWinOSGreaterThanXP()
        {
            OperatingSystem OperatingSystemInfo = Environment.OSVersion;

            // True only on NT platforms with version 5.2 or higher: 6.1 gives true and 5.1 gives
            // false. Any non-NT platform, such as Unix, gives false.
            if ((OperatingSystemInfo.Platform == PlatformID.Win32NT) && ((OperatingSystemInfo.Version.Major > 5) || ((OperatingSystemInfo.Version.Major == 5) && (OperatingSystemInfo.Version.Minor >= 2))))
                return true;
            else
                return false;
        }

        public static string GetWindowTextRaw(IntPtr hwnd)
        {
            // Allocate correct string length first
            int length = (int)Win32.SendMessage(hwnd, WinConstants.WM_GETTEXTLENGTH,
                                                0u, 0u);
            // One extra character leaves room for the terminating null, which the WM_GETTEXT
            // buffer size must include.
            StringBuilder sb = new StringBuilder(length + 1);
            Win32.SendMessage(hwnd, WinConstants.WM_GETTEXT,
                                                (IntPtr)sb.Capacity, sb);
            return sb.ToString();
        }

        public static void SetWindowTextRaw(IntPtr hwnd, string data)
        {
            // The text is copied to unmanaged UTF-16 memory so the pointer stays valid for the
            // SendMessage call. It is freed right after.
            IntPtr mem = Marshal.StringToCoTaskMemUni(data);
            Win32.SendMessage(hwnd, WinConstants.WM_SETTEXT,
                0u, (uint)(int)mem);
            Marshal.FreeCoTaskMem(mem);
        }
    }
}
