/*
 * PrintImageInfo carries the options of one print or save job, and MisarioLayoutPath maps a layout
 * name to a .dlt file in the layouts folder and back. The characters reserved in Windows file
 * names are written as short escape codes. The folder comes from ZalneDor.GetLayoutsFolder, so
 * these lookups read the Working setting through that class's cache.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;

using Imaging.Reports;


public class PrintImageInfo
{
    public PrintImageInfo()
    {
        // The three arrays of image type, view and alternate info start at -1 in every one of
        // their 8 by 8 cells. SwappedImageTimepoint is not filled here and keeps 0 in each cell.
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                this.ImageAlternateInfo[i, j] = -1;
                this.SwappedImageType[i, j] = -1;
                this.SwappedImageView[i, j] = -1;
            }
        }
    }

    public enum JobType
    {
        Layout,
        Single,
        SideBySide
    };
    public JobType PrintJobType;

    public string PatientID = "";
    public string LayoutName = "";

    public int ImageType = -1;
    public int ImageView = -1;
    public int Timepoint;
    public int SbSImageType = -1;
    public int SbSImageView = -1;
    public int SbSTimepoint = -1;

    public bool SbSVertical;

    public bool Preview;
    public bool IncludeLabels = true;
    public bool IncludeLogoImages = true;
    public bool Make1To1;
    public bool ShowPlaceHolders;

    public bool SaveToClipboard;

    public bool IsEnabledA;
    public int[,] ImageAlternateInfo = new int[8, 8];
    public int[,] SwappedImageType = new int[8, 8];
    public int[,] SwappedImageView = new int[8, 8];
    public int[,] SwappedImageTimepoint = new int[8, 8];

    public bool SaveIndividually;
    public string SaveFilePath = "";
    public int SaveWidth;
    public int SaveHeight;
}

public class MisarioLayoutPath
{
    public static string GetPathFromLayoutName(string layoutName)
    {
        // The escapes for < > : " | ? are used in both candidate paths below.
        string temp = layoutName.Replace("<", "&lt;");
        temp = temp.Replace(">", "&gt;");
        temp = temp.Replace(":", "&co;");
        temp = temp.Replace("\"", "&dq;");
        temp = temp.Replace("|", "&pi;");
        temp = temp.Replace("?", "&qm;");

        // The first candidate turns \, / and * into spaces and trims after each step. For "A/B"
        // that gives "A B.dlt", which is returned only if such a file already exists.
        string fileName = ZalneDor.GetLayoutsFolder() + "\\" + temp.Replace("\\", " ").Trim().Replace("/", " ").Trim().Replace("*", " ").Trim() + ".dlt";

        if (File.Exists(fileName) == true)
            return fileName;

        // If there is no spaced file, the escaped form is returned whether or not it exists, so
        // "A/B" becomes "A&fs;B.dlt".
        temp = temp.Replace("\\", "&bs;");
        temp = temp.Replace("/", "&fs;");
        temp = temp.Replace("*", "&as;");
        fileName = ZalneDor.GetLayoutsFolder() + "\\" + temp + ".dlt";
        return fileName;
    }

    public static string GetLayoutNameFromPath(string path)
    {
        // Only the escape codes are decoded, so a path found through the spaced form gives back a
        // name with spaces where \, / or * stood.
        string layoutName = Path.GetFileNameWithoutExtension(path);
        layoutName = layoutName.Replace("&lt;", "<");
        layoutName = layoutName.Replace("&gt;", ">");
        layoutName = layoutName.Replace("&co;", ":");
        layoutName = layoutName.Replace("&dq;", "\"");
        layoutName = layoutName.Replace("&pi;", "|");
        layoutName = layoutName.Replace("&qm;", "?");
        layoutName = layoutName.Replace("&bs;", "\\");
        layoutName = layoutName.Replace("&fs;", "/");
        layoutName = layoutName.Replace("&as;", "*");
        return layoutName;
    }
}
