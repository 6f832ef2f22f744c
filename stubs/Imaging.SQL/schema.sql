-- Schema of the SQLite file that stands in for the host's patient database (SQL Server, reached
-- through its Imaging.SQL library). The file is named by [Environment] Database= in the host's
-- INI file. IDs are Guids kept as text in Guid.ToString() form; dates are text such as
-- '2015-03-10' or '2015-03-10 14:30:00'. Timepoints, TimepointImages and their columns are those
-- the program's own SQL names; the other tables hold what Patient and Doctor read.

CREATE TABLE Doctors (
    docID varchar(36) COLLATE NOCASE PRIMARY KEY,
    docTitle varchar(20),
    docFirstName varchar(50),
    docLastName varchar(50),
    docNickname varchar(50),
    docAddress1 varchar(100),
    docCity varchar(50),
    docPostalCode varchar(20),
    docPhone1 varchar(30),
    docPhone2 varchar(30)
);

-- Numbered phones of a doctor; index 0 is shown as phone 1, index 1 as phone 2.
CREATE TABLE DoctorPhones (
    docID varchar(36) COLLATE NOCASE NOT NULL,
    dphIndex int NOT NULL,
    dphNumber varchar(30)
);

-- patCode is the host's own patient id (such as 'P1'), the one the program is given.
CREATE TABLE Patients (
    patID varchar(36) COLLATE NOCASE PRIMARY KEY,
    patCode varchar(50) NOT NULL UNIQUE,
    patTitle varchar(20),
    patFirstName varchar(50),
    patLastName varchar(50),
    patCalled varchar(50),
    patCompany varchar(100),
    patAddress1 varchar(100),
    patCity varchar(50),
    patState varchar(50),
    patPostalCode varchar(20),
    patCountry varchar(50),
    patPhone1 varchar(30),
    patPhone2 varchar(30),
    patEmail varchar(100),
    patGender varchar(10),
    patBirthdate datetime,
    patNorm int,
    patModel varchar(50),
    patSalutation varchar(100),
    patMedicalAlert int,
    patLocation varchar(50),
    patStatus int,
    patOrthodontist varchar(100),
    patSocial varchar(20),
    patNotes text,
    patTreatingDocID varchar(36) COLLATE NOCASE REFERENCES Doctors (docID),
    patReferringDocID varchar(36) COLLATE NOCASE REFERENCES Doctors (docID)
);

-- Numbered phones of a patient; index 0 is phone 1, index 1 phone 2; phType 'FAX' (fax),
-- 'P' (pager) or 'C' (cell) marks those kinds.
CREATE TABLE PatientPhones (
    patID varchar(36) COLLATE NOCASE NOT NULL REFERENCES Patients (patID),
    phIndex int NOT NULL,
    phNumber varchar(30),
    phType varchar(10)
);

-- tpCode is the timepoint's index among the patient's timepoints, as text: '0', '1', ...
CREATE TABLE Timepoints (
    tpID varchar(36) COLLATE NOCASE PRIMARY KEY,
    patID varchar(36) COLLATE NOCASE NOT NULL REFERENCES Patients (patID),
    tpCode varchar(10) NOT NULL,
    tpDate datetime,
    tpDescription varchar(100)
);

-- One stored image per patient, timepoint and image type (slot); tpiImageFile is relative to the
-- working folder ([Environment] Working=).
CREATE TABLE TimepointImages (
    tpiID varchar(36) COLLATE NOCASE PRIMARY KEY,
    patID varchar(36) COLLATE NOCASE NOT NULL REFERENCES Patients (patID),
    tpID varchar(36) COLLATE NOCASE NOT NULL REFERENCES Timepoints (tpID),
    tpiImageFile varchar(260),
    tpiImageDate datetime,
    tpiImageType varchar(20),
    tpiTitle varchar(100)
);
