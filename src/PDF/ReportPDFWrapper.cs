/*
 * Loads a PDF writer from Imaging.PDF.dll, found beside the running assembly, so reports can be
 * written to PDF only when that library is deployed. IsPDFAvailable only checks that the file
 * exists. WritePDF loads the assembly, finds the type Imaging.PDF.ReportPDFWriter and calls its
 * CreatePDF method by reflection with the output path and the page list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Reflection;
using System.IO;
using Imaging.Reports.ReportObjects;

namespace Imaging.Reports.PDF
{
    class ReportPDFWrapper
    {
        private Assembly _Imaging_PDF = null;
        private Type _typeReportPDFWriter = null;

        /// <summary>
        /// True when the DLL file is present; the file is not loaded here, so a present but broken
        /// library still fails later in InitializeLib.
        /// </summary>
        public static bool IsPDFAvailable()
        {
            string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Imaging.PDF.dll";
            if (File.Exists(dllPath))
                return true;
            return false;
            
        }

        public void WritePDF(string path, List<ReportPage> pageList)
        {
            // InitializeLib runs on every call; when it fails, the user has already seen an error
            // box and no PDF is written.
            if (InitializeLib())
            {
                object obj = Activator.CreateInstance(_typeReportPDFWriter);
                MethodInfo meth = _typeReportPDFWriter.GetMethod("CreatePDF");
                // The argument order must match CreatePDF's parameters: the path first, then the
                // pages.
                object[] parms = new object[2];
                parms[0] = path;
                parms[1] = pageList;
                meth.Invoke(obj, parms);
            }
        }


        private bool InitializeLib()
        {
            try
            {
                string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Imaging.PDF.dll";
                _Imaging_PDF = Assembly.LoadFrom(dllPath);  
                _typeReportPDFWriter = _Imaging_PDF.GetType("Imaging.PDF.ReportPDFWriter", true);
                
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error initializing PDF support, some required libraries may be missing or of the wrong version" + "\n\n" +ex.Message , "PDF Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            
            if ((_Imaging_PDF == null) || (_typeReportPDFWriter == null))
            {
                return false;
            }
            return true;
        }
    }


    

}
