// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: the analyses
// and tracing outlines it knows, read from analyses.txt (embedded in this assembly).
//
// analyses.txt: one entry a line, fields separated by '|', blank lines and lines starting with
// '#' ignored, numbers in invariant culture. Landmark lists are names separated by spaces.
//   structure | <name> | <landmarks>     anatomical outline, a polyline (CephWrap.Splines)
//   stream    | <name> | <landmarks>     soft-tissue outline (CephWrap.StreamSplines)
//   tooth     | <name> | <landmarks>     tooth outline (CephWrap.Teeth)
//   register  | <landmark> <landmark>    superimposition registration: point, then direction
//   analysis  | <name>                   starts an analysis (CephWrap.AvailableAnalyses, in order)
//   group     | <name>                   starts a measurement group of the current analysis
//   angle     | A B C D | <norm> | <sd> | <options> | <description>
//       degrees from direction A->B to direction C->D, counterclockwise as seen on the image,
//       in (-180, 180]; a three-point angle repeats its vertex (N S N A is SNA)
//   distance  | A B | <norm> | <sd> | <options> | <description>     millimetres from A to B
//   summary   | <description>            a text row of the group
// <options> is '-' or a comma list of: reverse (Measurement.ReverseWiggle), percent (the
// deviation is shown as a percentage of the norm: Measurement.Flags has 0x00080000).
// The lines of an analysis' tracing are the landmark pairs its measurements use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Imaging.Ceph
{
    internal class MeasurementDefinition
    {
        public string Kind;
        public string[] Landmarks;
        public float Norm;
        public float StdDeviation;
        public bool Reverse;
        public bool Percent;
        public string Description;
    }

    internal class GroupDefinition
    {
        public string Name;
        public List<MeasurementDefinition> Measurements = new List<MeasurementDefinition>();
    }

    internal class AnalysisDefinition
    {
        public string Name;
        public List<GroupDefinition> Groups = new List<GroupDefinition>();
    }

    internal class OutlineDefinition
    {
        public string Kind;
        public string[] Landmarks;
    }

    internal static class CephDefinitions
    {
        public const int PercentFlag = 0x00080000;

        private static List<AnalysisDefinition> _Analyses;
        private static List<OutlineDefinition> _Outlines;
        private static string[] _Registration;

        public static List<AnalysisDefinition> Analyses
        {
            get { Load(); return _Analyses; }
        }

        public static List<OutlineDefinition> Outlines
        {
            get { Load(); return _Outlines; }
        }

        /// <summary>The registration landmarks (point, direction), or null when none is defined.</summary>
        public static string[] Registration
        {
            get { Load(); return _Registration; }
        }

        public static AnalysisDefinition Find(string analysisName)
        {
            foreach (AnalysisDefinition a in Analyses)
            {
                if (string.Equals(a.Name, analysisName, StringComparison.OrdinalIgnoreCase))
                    return a;
            }
            return null;
        }

        private static void Load()
        {
            if (_Analyses != null)
                return;
            List<AnalysisDefinition> analyses = new List<AnalysisDefinition>();
            List<OutlineDefinition> outlines = new List<OutlineDefinition>();
            using (Stream s = typeof(CephDefinitions).Assembly.GetManifestResourceStream("Imaging.Ceph.analyses.txt"))
            using (StreamReader reader = new StreamReader(s))
            {
                string raw;
                int lineNumber = 0;
                while ((raw = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    string[] f = line.Split('|');
                    for (int i = 0; i < f.Length; i++)
                        f[i] = f[i].Trim();
                    switch (f[0])
                    {
                        case "structure":
                        case "stream":
                        case "tooth":
                            outlines.Add(new OutlineDefinition { Kind = f[0], Landmarks = SplitNames(f[2]) });
                            break;
                        case "register":
                            _Registration = SplitNames(f[1]);
                            break;
                        case "analysis":
                            analyses.Add(new AnalysisDefinition { Name = f[1] });
                            break;
                        case "group":
                            analyses[analyses.Count - 1].Groups.Add(new GroupDefinition { Name = f[1] });
                            break;
                        case "summary":
                            CurrentGroup(analyses).Measurements.Add(new MeasurementDefinition { Kind = f[0], Landmarks = new string[0], Description = f[1] });
                            break;
                        case "angle":
                        case "distance":
                            MeasurementDefinition m = new MeasurementDefinition();
                            m.Kind = f[0];
                            m.Landmarks = SplitNames(f[1]);
                            m.Norm = float.Parse(f[2], CultureInfo.InvariantCulture);
                            m.StdDeviation = float.Parse(f[3], CultureInfo.InvariantCulture);
                            m.Reverse = f[4].Contains("reverse");
                            m.Percent = f[4].Contains("percent");
                            m.Description = f[5];
                            if (m.Landmarks.Length != (m.Kind == "angle" ? 4 : 2))
                                throw new FormatException("analyses.txt line " + lineNumber + ": wrong number of landmarks");
                            CurrentGroup(analyses).Measurements.Add(m);
                            break;
                        default:
                            throw new FormatException("analyses.txt line " + lineNumber + ": unknown entry " + f[0]);
                    }
                }
            }
            _Outlines = outlines;
            _Analyses = analyses;
        }

        private static GroupDefinition CurrentGroup(List<AnalysisDefinition> analyses)
        {
            List<GroupDefinition> groups = analyses[analyses.Count - 1].Groups;
            return groups[groups.Count - 1];
        }

        private static string[] SplitNames(string names)
        {
            return names.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
