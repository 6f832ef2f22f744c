/*
 * Fills report label text by replacing {code} placeholders with patient, doctor, timepoint, image,
 * page and clock values. A shared instance is configured by setting PatientID and TP. Each setter
 * empties the string cache and calls UpdateCachedDBPatInfo, which loads the patient once through
 * SQL.Patient and stores most values under lowercase codes. ParsePatientInfo scans the text and
 * passes each code, with an optional label, to ReadInfoItem. ReadInfoItem answers from that cache,
 * from the label's parent page and linked image, from ZalneDor.GetIniString, or from the clock.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Imaging.Reports
{
    /// <summary>
    /// Keeps the selected patient and timepoint together with values derived from them, so many
    /// labels on a report can be filled without reloading the patient for every placeholder.
    /// </summary>
    internal class VeltalorPatientInfoStrings
    {
        /// <summary>
        /// Backing field for Get; it stays null until the first call.
        /// </summary>
        static VeltalorPatientInfoStrings _Singleton;
        /// <summary>
        /// Public, so callers can also build separate instances, each with its own selection and
        /// cache; only the instance returned by Get is shared.
        /// </summary>
        public VeltalorPatientInfoStrings()
        {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, so a
        /// PatientID or TP set through one caller is seen by every other caller of Get.
        /// </summary>
        public static VeltalorPatientInfoStrings Get()
        {
            if (_Singleton == null)
            {
                _Singleton = new VeltalorPatientInfoStrings();
            }
            return _Singleton;
            
        }

        /// <summary>
        /// Empty means no patient is selected: ParsePatientInfo then writes "No Patient" for each
        /// placeholder, and UpdateCachedDBPatInfo loads nothing.
        /// </summary>
        String _PatID = "";
        public String PatientID
        {
            get { return _PatID; }
            // Setting a patient discards every cached value, including the licensee entries
            // ReadInfoItem added lazily, and reloads using the current TP. Setting PatientID and
            // then TP reads the patient twice; the cache reflects the pair as it stands after the
            // last set.
            set
            {
                _PatID = value;
                // The old dictionary is replaced before the reload, so if the reload returns early
                // or throws, no values from the previous selection remain.
                _CachedInfo = new Dictionary<string, string>();
                UpdateCachedDBPatInfo();
            }
        }

        
        /// <summary>
        /// Maps lowercase placeholder codes to display strings. UpdateCachedDBPatInfo fills the
        /// patient, doctor, timepoint and age entries; ReadInfoItem adds licensee, layoutname and
        /// changeableimagetimepoint entries on first use.
        /// </summary>
        Dictionary<String, String> _CachedInfo = new Dictionary<string, string>();
        
        /// <summary>
        /// Holds the time the instance was created until a load reaches the assignments near the
        /// end of UpdateCachedDBPatInfo; Gender and Norm likewise keep their defaults until then.
        /// </summary>
        DateTime _PatientBirthdate = DateTime.Now;
        String _PatientGender = "";
        /// <summary>
        /// Timepoint index for the cached timepointdate, timepointname and at-current-timepoint
        /// ages; a negative value makes UpdateCachedDBPatInfo load nothing.
        /// </summary>
        int _TP;
        /// <summary>
        /// Numeric norm copied from the patient; ReadInfoItem maps 1 to 9 to a group name and any
        /// other value, including the default 0, to "N/A".
        /// </summary>
        int _PatientNorm ;

        public DateTime BirthDate
        {
            get{return _PatientBirthdate;}
        }

        public String Gender
        {
            get{return _PatientGender;}
        }

        public int Norm
        {
            get{ return _PatientNorm;}
        }

        public int TP
        {
            get{return _TP;}
            // Same reset-and-reload as PatientID. The cache is rebuilt for this timepoint index
            // together with the current PatientID.
            set
            {

                _TP = value;
                _CachedInfo = new Dictionary<string, string>();
                UpdateCachedDBPatInfo();
            }
        }

        /// <summary>
        /// Read without a label, so ReadInfoItem skips the linked-image lookup and returns the
        /// cached date for TP, or an empty string when nothing is cached.
        /// </summary>
        public String TimepointDate
        {
            get{return ReadInfoItem("timepointdate");}
        }


        /// <summary>
        /// Overload with no label; codes that need a label fall back to cached values or to their
        /// fixed "not available" text.
        /// </summary>
        public String ParsePatientInfo(String text)
        {
            return ParsePatientInfo(text, null);
        }

        /// <summary>
        /// Example: with a patient selected, "Name: {PatientFirstName}\n{page}" and a label becomes
        /// the cached first name, a line break and the label's page number. Each code is lowercased
        /// before lookup, so placeholder case does not matter.
        /// </summary>
        public String ParsePatientInfo(String text, ReportObjects.ReportLabel label)
        {
            // Turns the two-character sequence backslash and n typed in a template into a real
            // line break before scanning.
            text = text.Replace("\\n", "\n");
            StringBuilder output = new StringBuilder();

            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '{')
                {
                    output.Append(text[i]);
                }
                else
                {
                    // Skips the opening brace. The code runs up to the next closing brace, so a
                    // nested '{' becomes part of the code, and an unclosed brace consumes the rest
                    // of the text as one code.
                    i++;
                    StringBuilder infoCode = new StringBuilder();

                    // The loop stops with i on the closing brace, and the for loop's increment
                    // then steps past it, so the brace is never copied to the output.
                    while(i < text.Length && text[i] != '}')
                    {
                        infoCode.Append(text[i++]);
                    }

                    // Checked for each placeholder rather than once up front, so literal text is
                    // still copied when no patient is selected.
                    if (_PatID == "")
                    {
                        output.Append("No Patient");
                    }
                    else
                    {
                        string s = infoCode.ToString().ToLower();
                        // Codes with no matching case come back empty from ReadInfoItem, so an
                        // unknown placeholder simply disappears from the output.
                        output.Append(ReadInfoItem(s, label));
                    }


                }
            }
            return output.ToString();
        }

        String ReadInfoItem(String code)
        {
            return ReadInfoItem(code, null);
        }
        /// <summary>
        /// Resolves one code. Most cases return a cached string or fixed fallback text. Label-based
        /// cases first try the linked image on the label's parent page and consult the cache only
        /// when that produced an empty string. Cache entries added here use code exactly as passed,
        /// and ParsePatientInfo passes it already lowercased.
        /// </summary>
        String ReadInfoItem(String code, ReportObjects.ReportLabel label)
        {
            String output = "";
            switch (code.ToLower())
            {
                // Licensee values are read once through ZalneDor.GetIniString from the "Licensee"
                // section and then cached. They stay until PatientID or TP is set again.
                case "doctorname":
                    
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                        return _CachedInfo[code.ToLower()];
                    output = ZalneDor.GetIniString("Licensee", "Name");
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code, output);

                    break;

                case "doctoraddr1":

                    if (_CachedInfo.ContainsKey(code.ToLower()))
                        return _CachedInfo[code.ToLower()];
                    output = ZalneDor.GetIniString("Licensee", "Address1");
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code, output);
                    break;

                case "doctoraddr2":

                    if (_CachedInfo.ContainsKey(code.ToLower()))
                        return _CachedInfo[code.ToLower()];
                    output = ZalneDor.GetIniString("Licensee", "Address2");
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code, output);
                    
                    break;

                case "doctoraddr3":

                    if (_CachedInfo.ContainsKey(code.ToLower()))
                        return _CachedInfo[code.ToLower()];
                    output = ZalneDor.GetIniString("Licensee", "Address3");
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code, output);
                    break;

                case "doctoraddr4":

                    if (_CachedInfo.ContainsKey(code.ToLower()))
                        return _CachedInfo[code.ToLower()];
                    output = ZalneDor.GetIniString("Licensee", "Address4");
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code, output);
                    break;

                case "doctorphone1":

                    if (_CachedInfo.ContainsKey(code.ToLower()))
                        return _CachedInfo[code.ToLower()];
                    // Reads the doctorphone1 key, passing the Phone1 lookup as the third argument;
                    // the combined result is cached like the other licensee fields.
                    output = ZalneDor.GetIniString("Licensee", "doctorphone1",
                        ZalneDor.GetIniString("Licensee", "Phone1"));
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code, output);
                    break;

                case "doctorphone2":

                    if (_CachedInfo.ContainsKey(code.ToLower()))
                        return _CachedInfo[code.ToLower()];
                    output = ZalneDor.GetIniString("Licensee", "doctorphone2", 
                        ZalneDor.GetIniString("Licensee", "Phone2"));
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code, output);
                    break;

                // Taken directly from the field, so it is available even when the database load
                // returned early or threw.
                case "patientid":
                    output = _PatID;
                    break;

                // These values come only from UpdateCachedDBPatInfo. When the load did not run, or
                // stopped before a key was added, the text is "Not Available".
                case "patientguid":
                case "patientfirstname":
                case "patientlastname":
                case "patienttitle":
                case "patientnickname":
                case "patientbirthday":
                case "patientbirthdate":
                case "patientstreet":
                case "patientcity":
                case "patientstate":
                case "patientzip":
                case "patientcountry":
                case "patientphone1":
                case "patientphone2":
                case "patientfax":
                case "patientpager":
                case "patientcell":
                case "patientrace":
                case "patientgender":
                case "patientemail":
                case "patientnotes":
                case "patientmodel":
                case "patientsalutation":
                case "patientgreeting":
                case "patientmedicalalert":
                case "patientusuallocation":
                case "patientstatus":
                case "patientorthodontist":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;

                // Queries the patient again on every use instead of reading the cache, then
                // appends an apostrophe and s to the first name, so "Ann" becomes "Ann's".
                case "patientfirstnamepossessive":
                {
                    SQL.Patient pat = SQL.Patient.GetPatient(PatientID);
                    output = pat.FirstName + "'s";
                    break;
                }
                // Uses the norm stored by the last load. Before any load the value is 0, which
                // yields "N/A".
                case "patientnorm":
                    switch (_PatientNorm)
                    {
                        case 1:
                            output = "Anglo American";
                            break;
                        case 2:
                            output = "Japanese";
                            break;
                        case 3:
                            output = "Chinese";
                            break;
                        case 4:
                            output = "Hispanic";
                            break;
                        case 5:
                            output = "African American";
                            break;
                        case 6:
                            output = "Asian";
                            break;
                        case 7:
                            output = "South Pacific";
                            break;
                        case 8:
                            output = "American Indian";
                            break;
                        case 9:
                            output = "Korean";
                            break;
                        default:
                            output = "N/A";
                            break;
                    
                    }
                    break;
                // These entries exist only when the loaded patient has a treating doctor;
                // otherwise each of these codes reads "Not Available".
                case "treatingdoctor":
                case "treatingdoctorfirstname":
                case "treatingdoctorlastname":
                case "treatingdoctortitle":
                case "treatingdoctornickname":
                case "treatingdoctoraddress":
                case "treatingdoctorcity":
                case "treatingdoctorpostalcode":
                case "treatingdoctorphone1":
                case "treatingdoctorphone2":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;
                // A label linked to an image whose exact type is ReportImage, with a timepoint
                // index of 0 or more, gets that image's own timepoint date. Otherwise the cached
                // date for TP is used, or an empty string if nothing is cached.
                case "timepointdate":
                    // Need to get the image timepoint from the parent Label
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        // The GetType comparison matches ReportImage itself only, not types
                        // derived from it.
                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            int currTP = ((ReportObjects.ReportImage)image).MisarioPatientTimepoint;
                            
                            if (currTP >= 0)
                            {
                                SQL.Patient pat = SQL.Patient.GetPatient(PatientID);
                                DateTime datetime = pat.GetTimepointDateAtIndex(currTP) ;
                                output = datetime.ToShortDateString();
                            }
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;
                // Uses the same lookup order as timepointdate, but returns the timepoint name
                // instead of the date.
                case "timepointname":
                    // Need to get the image timepoint from the parent Label
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            int currTP = ((ReportObjects.ReportImage)image).MisarioPatientTimepoint;
                            
                            if (currTP >= 0)
                            {
                                SQL.Patient pat = SQL.Patient.GetPatient(PatientID);
                                output = pat.GetTimepointNameAtIndex(currTP);
                            }
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;
                // Always resolves to an empty string and records an empty entry under this code in
                // the cache.
                case "changeableimagetimepoint":
                    output = "";
                    if (_CachedInfo.ContainsKey(code.ToLower()) == false)
                        _CachedInfo.Add(code,output);
                    break;
                case "timepointfile":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;
                // These ages were computed against the clock when the cache was filled, not at
                // print time, so they change only after PatientID or TP is set again.
                case "ageinyears":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;

                case "ageinmonths":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;

                case "agemodmonths":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;

                // Recomputes the age for the linked image's timepoint with the same year, month
                // and day arithmetic as UpdateCachedDBPatInfo and returns whole years. Without a
                // usable label and image, it falls back to the cached age at TP.
                case "ageinyearsatcurrtimepoint":
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            int currTP = ((ReportObjects.ReportImage)image).MisarioPatientTimepoint;

                            SQL.Patient pat = SQL.Patient.GetPatient(PatientID);
                            DateTime dtTimepoint = pat.GetTimepointDateAtIndex(currTP);
                            DateTime dtBirthday = pat.Birthdate;

                            // Worked numbers: a year difference of 13, a month difference of -2
                            // and a day difference of -10. The negative day difference lowers
                            // months to -3, which borrows a year, giving 12 years and 9 months, so
                            // the output is "12".
                            int years = dtTimepoint.Year - dtBirthday.Year;
                            int months = dtTimepoint.Month - dtBirthday.Month;
                            int days = dtTimepoint.Day - dtBirthday.Day;

                            // The unfinished-month correction applies only when the year
                            // difference is positive. Within the birth year, a negative day
                            // difference leaves the month count unchanged.
                            if (years > 0 && days < 0)
                                months--;
                            if (months < 0)
                            {
                                years--;
                                months += 12;
                            }

                            output = years.ToString();
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;

                // Uses the same arithmetic, then combines years and months into one total; 12
                // years and 9 months yields "153".
                case "ageinmonthsatcurrtimepoint":
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            int currTP = ((ReportObjects.ReportImage)image).MisarioPatientTimepoint;

                            SQL.Patient pat = SQL.Patient.GetPatient(PatientID);
                            DateTime dtTimepoint = pat.GetTimepointDateAtIndex(currTP);
                            DateTime dtBirthday = pat.Birthdate;

                            int years = dtTimepoint.Year - dtBirthday.Year;
                            int months = dtTimepoint.Month - dtBirthday.Month;
                            int days = dtTimepoint.Day - dtBirthday.Day;

                            if (years > 0 && days < 0)
                                months--;
                            if (months < 0)
                            {
                                years--;
                                months += 12;
                            }

                            // Whole years are folded in only after normalization, when months is
                            // already between 0 and 11.
                            months += years * 12;

                            output = months.ToString();
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;

                // Returns the months past the last whole year; 12 years and 9 months yields "9".
                case "agemodmonthsatcurrtimepoint":
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            int currTP = ((ReportObjects.ReportImage)image).MisarioPatientTimepoint;

                            SQL.Patient pat = SQL.Patient.GetPatient(PatientID);
                            DateTime dtTimepoint = pat.GetTimepointDateAtIndex(currTP);
                            DateTime dtBirthday = pat.Birthdate;

                            int years = dtTimepoint.Year - dtBirthday.Year;
                            int months = dtTimepoint.Month - dtBirthday.Month;
                            int days = dtTimepoint.Day - dtBirthday.Day;

                            if (years > 0 && days < 0)
                                months--;
                            if (months < 0)
                            {
                                years--;
                                months += 12;
                            }
                            int modMonths = months % 12;
                            
                            output = modMonths.ToString();
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;

                // Taken from the parent page's TemplateName on first use and then cached. With no
                // cache entry and no label, the text is "Not available".
                case "layoutname":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else if (label != null && label.Parent != null)
                    {
                        output = label.Parent.TemplateName;
                        _CachedInfo.Add(code, output);
                    }
                    else 
                    {
                        output = "Not available";
                    }
                    break;
                case "layoutnotes":
                if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;
                // Uses the linked image's MisarioImageType descriptor; an empty descriptor falls
                // back to the cache.
                case "imagename":
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            output = ((ReportObjects.ReportImage)image).MisarioImageType.ImageDescriptor;
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;
                case "imagetitle":
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            output = ((ReportObjects.ReportImage)image).ImageTitle;
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;
                case "imagenotes":
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && image.GetType() == typeof(ReportObjects.ReportImage))
                        {
                            // Notes come from the footer info of the file the image was loaded
                            // from. Trailing NUL characters are removed, so a value made only of
                            // them becomes empty and falls back to the cache.
                            output = new MisarioImageFooterInfo(((ReportObjects.ReportImage)image).LoadedImagePath).GetImageNotes().TrimEnd('\0');
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    break;
                // These three codes always resolve to an empty string.
                case "changedimagename":
                    output = "";
                    break;
                case "changedimagetitle":
                    output = "";
                    break;
                case "changedimagenotes":
                    output = "";
                    break;
                // Uses the page number of the label's parent page; without a label or parent the
                // text is "N/A".
                case "page":
                    if (label != null && label.Parent != null)
                    {
                        output = label.Parent.PageNumber.ToString();
                    }
                    else
                        output = "N/A";

                    break;
                // Print date and time are read from the clock at each call and never cached, so
                // each label shows the moment it was filled.
                case "printdate":
                    DateTime time = DateTime.Now;
                    output = time.ToShortDateString();
                    break;
                case "printtime":
                    output = DateTime.Now.ToShortTimeString();
                    break;
                // Uses the linked image's analysis name when that image has ceph data. When the
                // label has no linked image, the first image on the page with ceph data supplies
                // the name. A linked image without ceph data leaves the output empty, so the cache
                // is consulted.
                case "currentanalysisname":
                    if (label != null && label.Parent != null)
                    {
                        ReportObjects.ReportObjectBase image = label.Parent.GetImageForIDandTP(label.LinkedImageID, label.LinkedImageTP);

                        if (image != null && 
                            image.GetType() == typeof(ReportObjects.ReportImage) &&
                            ((ReportObjects.ReportImage)image).HasCephData)
                        {
                            output = ((ReportObjects.ReportImage)image).GetCephData().AnalysisName;
                        }

                        if (image == null)
                        {
                            ReportObjects.ReportImage[] images = label.Parent.GetImageObjects();
                            foreach (ReportObjects.ReportImage img in images)
                            {
                                if (img.HasCephData)
                                {
                                    output = img.GetCephData().AnalysisName;
                                    break;
                                }
                            }
                        }
                    }
                    if (output == "" && _CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }

                    break;
                case "referringdoctor":
                case "referringdoctorfirstname":
                case "referringdoctorlastname":
                case "referringdoctortitle":
                case "referringdoctornickname":
                case "referringdoctoraddress":
                case "referringdoctorcity":
                case "referringdoctorpostalcode":
                case "referringdoctorphone1":
                case "referringdoctorphone2":
                    if (_CachedInfo.ContainsKey(code.ToLower()))
                    {
                        output = _CachedInfo[code.ToLower()];
                    }
                    else
                    {
                        output = "Not Available";
                    }
                    break;
                default:
                    output = "";
                    break;
            }
            return output;
        }
        /// <summary>
        /// Rebuilds the cache for the current PatientID and TP with a single patient lookup, then
        /// sets the gender, norm and birthdate fields. Any exception is swallowed. Keys added
        /// before the exception remain, and the fields keep their earlier values if it came first.
        /// ReadInfoItem reports missing keys as "Not Available".
        /// </summary>
        void UpdateCachedDBPatInfo()
        {
            try
            {
                // Nothing is loaded without a patient or with a negative timepoint index; the
                // cache stays as the setter left it, which is empty.
                if (_PatID == "" || _TP < 0)
                    return;

                SQL.Patient pat = SQL.Patient.GetPatient(_PatID);
                // Dictionary.Add throws on a key that is already present, so clearing first lets
                // this run even on a cache that was already filled.
                _CachedInfo.Clear();
                _CachedInfo.Add("patientguid", pat.ID.ToString());

                _CachedInfo.Add("patientfirstname", pat.FirstName);
                _CachedInfo.Add("patientlastname", pat.LastName);
                _CachedInfo.Add("patienttitle", pat.Title);
                _CachedInfo.Add("patientnickname", pat.Called);
                _CachedInfo.Add("patientbirthday", pat.Birthdate.ToShortDateString());
                _CachedInfo.Add("patientbirthdate", pat.Birthdate.ToShortDateString());
                _CachedInfo.Add("patientcompany", pat.Company);
                _CachedInfo.Add("patientstreet", pat.Address1);
                _CachedInfo.Add("patientcity", pat.City);
                _CachedInfo.Add("patientstate", pat.State);
                _CachedInfo.Add("patientzip", pat.PostalCode);
                _CachedInfo.Add("patientcountry", pat.Country);
                // With a phone list, the first numbers with index 0 and index 1 become phone1 and
                // phone2. The first numbers of type FAX, P and C become fax, pager and cell. The
                // ContainsKey guards keep the first match and keep Add from meeting a duplicate
                // key. Without a list, Phone1 and Phone2 are used, and fax, pager and cell stay
                // absent.
                if (pat.Phones.Count > 0)
                {
                    foreach (SQL.Phone phone in pat.Phones)
                    {
                        if (phone.Index == 0 && _CachedInfo.ContainsKey("patientphone1") == false)
                        {
                            _CachedInfo.Add("patientphone1", phone.Number);
                        }
                        if (phone.Index == 1 && _CachedInfo.ContainsKey("patientphone2") == false)
                        {
                            _CachedInfo.Add("patientphone2", phone.Number);
                        }
                        if (phone.Type == "FAX" && _CachedInfo.ContainsKey("patientfax") == false)
                        {
                            _CachedInfo.Add("patientfax", phone.Number);
                        }
                        if (phone.Type == "P" && _CachedInfo.ContainsKey("patientpager") == false)
                        {
                            _CachedInfo.Add("patientpager", phone.Number);
                        }
                        if (phone.Type == "C" && _CachedInfo.ContainsKey("patientcell") == false)
                        {
                            _CachedInfo.Add("patientcell", phone.Number);
                        }
                    }
                }
                else
                {
                    _CachedInfo.Add("patientphone1", pat.Phone1);
                    _CachedInfo.Add("patientphone2", pat.Phone2);
                }
                // Any gender value starting with "m", in either case, gives "Male"; every other
                // value, including an empty one, gives "Female".
                if (pat.Gender.ToLower().StartsWith("m"))
                    _CachedInfo.Add("patientgender", "Male");
                else
                    _CachedInfo.Add("patientgender", "Female");

                _CachedInfo.Add("patientemail", pat.Email);
                _CachedInfo.Add("patientmodel", pat.Model);
                _CachedInfo.Add("patientsalutation", pat.Salutation);
                // The greeting code reads the same salutation value.
                _CachedInfo.Add("patientgreeting", pat.Salutation);
                _CachedInfo.Add("patientmedicalalert", pat.MedicalAlert.ToString());
                _CachedInfo.Add("patientusuallocation", pat.Location);
                _CachedInfo.Add("patientstatus", pat.Status.ToString());
                _CachedInfo.Add("patientorthodontist", pat.Orthodontist);
                _CachedInfo.Add("patientsocial", pat.Social);
                _CachedInfo.Add("patientnotes", pat.Notes);
                _PatientGender = pat.Gender;
                _PatientNorm = pat.Norm;
                _PatientBirthdate = pat.Birthdate;

                // The caller's timepoint index drives both the cached timepoint date and the ages
                // computed at that timepoint below.
                DateTime tpDateTime = pat.GetTimepointDateAtIndex(_TP);
                _CachedInfo.Add("timepointdate", tpDateTime.ToShortDateString());
                _CachedInfo.Add("timepointname", pat.GetTimepointNameAtIndex(_TP));


                DateTime birth = pat.Birthdate;

                // These ages are measured against the moment of loading, using the same borrow
                // rules as the label-based age codes in ReadInfoItem.
                DateTime now = DateTime.Now;
                int years = now.Year - birth.Year;
                int months = now.Month - birth.Month;

                int days = DateTime.Now.Day - birth.Day;

                if (years > 0 && days < 0)
                    months--;
                if (months < 0)
                {
                    years--;
                    months += 12;
                }

                _CachedInfo.Add("ageinyears", years.ToString());
                // Holds the total months since birth, with whole years added in.
                _CachedInfo.Add("ageinmonths", (months + years * 12).ToString());
                
                // After normalization months is already between 0 and 11, so modMonths equals it,
                // while ageinmonths adds the whole years on top.
                int modMonths = months % 12;
                _CachedInfo.Add("agemodmonths", modMonths.ToString());

                //Age in years at current timepoint
                years = tpDateTime.Year - birth.Year;
                months = tpDateTime.Month - birth.Month;
                days = tpDateTime.Day - birth.Day;

                if (years > 0 && days < 0)
                    months--;
                if (months < 0)
                {
                    years--;
                    months += 12;
                }
                // Taken before the whole years are folded in, so modMonths stays the remainder
                // while months becomes the total.
                modMonths = months % 12;

                months += years * 12;


                
                _CachedInfo.Add("ageinyearsatcurrtimepoint", years.ToString());
                _CachedInfo.Add("ageinmonthsatcurrtimepoint", months.ToString());

                _CachedInfo.Add("agemodmonthsatcurrtimepoint", modMonths.ToString());

                // Doctor entries are added only when the patient has that doctor. The full name
                // joins title, first name and last name with spaces and trims the ends, so a
                // missing title leaves no leading space.
                if (pat.TreatingDoctor != null)
                {
                    string name = (pat.TreatingDoctor.Title + " " + pat.TreatingDoctor.FirstName
                    + " " + pat.TreatingDoctor.LastName).Trim();
                    _CachedInfo.Add("treatingdoctor", name);
                    _CachedInfo.Add("treatingdoctorfirstname", pat.TreatingDoctor.FirstName);
                    _CachedInfo.Add("treatingdoctorlastname", pat.TreatingDoctor.LastName);
                    _CachedInfo.Add("treatingdoctortitle", pat.TreatingDoctor.Title);
                    _CachedInfo.Add("treatingdoctornickname", pat.TreatingDoctor.Nickname);
                    _CachedInfo.Add("treatingdoctoraddress", pat.TreatingDoctor.Address1);
                    _CachedInfo.Add("treatingdoctorcity", pat.TreatingDoctor.City);
                    _CachedInfo.Add("treatingdoctorpostalcode", pat.TreatingDoctor.PostalCode);
                    // Follows the patient's phone rule, but only for index 0 and index 1; fax,
                    // pager and cell are not recorded for doctors.
                    if (pat.TreatingDoctor.Phones.Count > 0)
                    {
                        foreach (SQL.dbPhone p in pat.TreatingDoctor.Phones)
                        {
                            if (p.Index == 0 && _CachedInfo.ContainsKey("treatingdoctorphone1") == false)
                            {
                                _CachedInfo.Add("treatingdoctorphone1", p.Number);
                            }
                            if (p.Index == 1 && _CachedInfo.ContainsKey("treatingdoctorphone2") == false)
                            {
                                _CachedInfo.Add("treatingdoctorphone2", p.Number);
                            }
                        }
                    }
                    else
                    {
                        _CachedInfo.Add("treatingdoctorphone1", pat.TreatingDoctor.Phone1);
                        _CachedInfo.Add("treatingdoctorphone2", pat.TreatingDoctor.Phone2);
                    }
                }
                // Uses the same layout and phone handling as the treating doctor entries, under
                // the referringdoctor codes.
                if (pat.ReferringDoctor != null)
                {
                    string name = (pat.ReferringDoctor.Title + " " + pat.ReferringDoctor.FirstName
                    + " " + pat.ReferringDoctor.LastName).Trim();
                    _CachedInfo.Add("referringdoctor", name);
                    _CachedInfo.Add("referringdoctorfirstname", pat.ReferringDoctor.FirstName);
                    _CachedInfo.Add("referringdoctorlastname", pat.ReferringDoctor.LastName);
                    _CachedInfo.Add("referringdoctortitle", pat.ReferringDoctor.Title);
                    _CachedInfo.Add("referringdoctornickname", pat.ReferringDoctor.Nickname);
                    _CachedInfo.Add("referringdoctoraddress", pat.ReferringDoctor.Address1);
                    _CachedInfo.Add("referringdoctorcity", pat.ReferringDoctor.City);
                    _CachedInfo.Add("referringdoctorpostalcode", pat.ReferringDoctor.PostalCode);
                    if (pat.ReferringDoctor.Phones.Count > 0)
                    {
                        foreach (SQL.dbPhone p in pat.ReferringDoctor.Phones)
                        {
                            if (p.Index == 0 && _CachedInfo.ContainsKey("referringdoctorphone1") == false)
                            {
                                _CachedInfo.Add("referringdoctorphone1", p.Number);
                            }
                            if (p.Index == 1 && _CachedInfo.ContainsKey("referringdoctorphone2") == false)
                            {
                                _CachedInfo.Add("referringdoctorphone2", p.Number);
                            }
                        }
                    }
                    else
                    {
                        _CachedInfo.Add("referringdoctorphone1", pat.ReferringDoctor.Phone1);
                        _CachedInfo.Add("referringdoctorphone2", pat.ReferringDoctor.Phone2);
                    }
                }
            }
            catch(Exception)
            {
            }
        }
    }
}
