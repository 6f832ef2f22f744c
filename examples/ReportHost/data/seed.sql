-- Sample rows for the report host, run on stubs/Imaging.SQL/schema.sql when the database file is
-- missing: two patients with their doctors and phones, three timepoints each (tpCode is the
-- timepoint's index from 0) and the images stored for them in the working folder.

INSERT INTO Doctors VALUES ('6f1c2a10-0000-4000-8000-000000000001', 'Dr.', 'Anna', 'Berger', 'Anna', '12 Harbour Road', 'Springfield', '40110', '555-0101', '555-0102');
INSERT INTO Doctors VALUES ('6f1c2a10-0000-4000-8000-000000000002', 'Dr.', 'Paul', 'Okafor', 'Paul', '8 Mill Lane', 'Shelbyville', '40220', '555-0201', '');
INSERT INTO DoctorPhones VALUES ('6f1c2a10-0000-4000-8000-000000000001', 0, '555-0101');
INSERT INTO DoctorPhones VALUES ('6f1c2a10-0000-4000-8000-000000000001', 1, '555-0102');
INSERT INTO DoctorPhones VALUES ('6f1c2a10-0000-4000-8000-000000000002', 0, '555-0201');

INSERT INTO Patients (patID, patCode, patTitle, patFirstName, patLastName, patCalled, patAddress1, patCity, patState, patPostalCode, patCountry,
    patPhone1, patPhone2, patEmail, patGender, patBirthdate, patNorm, patStatus, patTreatingDocID, patReferringDocID)
VALUES ('9a3e5b20-0000-4000-8000-000000000001', 'P1', 'Ms.', 'Lena', 'Hart', 'Lena', '3 Orchard Street', 'Springfield', 'IL', '40111', 'USA',
    '555-1001', '555-1002', 'lena.hart@example.com', 'Female', '2004-05-17', 0, 1, '6f1c2a10-0000-4000-8000-000000000001', '6f1c2a10-0000-4000-8000-000000000002');
INSERT INTO Patients (patID, patCode, patTitle, patFirstName, patLastName, patCalled, patAddress1, patCity, patState, patPostalCode, patCountry,
    patPhone1, patPhone2, patEmail, patGender, patBirthdate, patNorm, patStatus, patTreatingDocID, patReferringDocID)
VALUES ('9a3e5b20-0000-4000-8000-000000000002', 'P2', 'Mr.', 'Tom', 'Ruiz', 'Tommy', '41 Station Avenue', 'Shelbyville', 'IL', '40221', 'USA',
    '555-2001', '', 'tom.ruiz@example.com', 'Male', '2006-11-02', 0, 1, '6f1c2a10-0000-4000-8000-000000000002', NULL);
INSERT INTO PatientPhones VALUES ('9a3e5b20-0000-4000-8000-000000000001', 0, '555-1001', '');
INSERT INTO PatientPhones VALUES ('9a3e5b20-0000-4000-8000-000000000001', 1, '555-1002', 'C');
INSERT INTO PatientPhones VALUES ('9a3e5b20-0000-4000-8000-000000000002', 0, '555-2001', '');

INSERT INTO Timepoints VALUES ('c41d7e30-0000-4000-8000-000000000010', '9a3e5b20-0000-4000-8000-000000000001', '0', '2015-03-10', 'Initial');
INSERT INTO Timepoints VALUES ('c41d7e30-0000-4000-8000-000000000011', '9a3e5b20-0000-4000-8000-000000000001', '1', '2016-04-21', 'Progress');
INSERT INTO Timepoints VALUES ('c41d7e30-0000-4000-8000-000000000012', '9a3e5b20-0000-4000-8000-000000000001', '2', '2017-06-08', 'Final');
INSERT INTO Timepoints VALUES ('c41d7e30-0000-4000-8000-000000000020', '9a3e5b20-0000-4000-8000-000000000002', '0', '2018-01-15', 'Initial');
INSERT INTO Timepoints VALUES ('c41d7e30-0000-4000-8000-000000000021', '9a3e5b20-0000-4000-8000-000000000002', '1', '2018-09-03', 'Progress');
INSERT INTO Timepoints VALUES ('c41d7e30-0000-4000-8000-000000000022', '9a3e5b20-0000-4000-8000-000000000002', '2', '2019-10-28', 'Final');

-- tpiImageType is the slot: type digit then view digit, as in the file name's ".I50".
INSERT INTO TimepointImages VALUES ('e7f28a40-0000-4000-8000-000000000001', '9a3e5b20-0000-4000-8000-000000000001', 'c41d7e30-0000-4000-8000-000000000010', 'P100.I50', '2015-03-10', '50', 'Lateral ceph');
INSERT INTO TimepointImages VALUES ('e7f28a40-0000-4000-8000-000000000002', '9a3e5b20-0000-4000-8000-000000000001', 'c41d7e30-0000-4000-8000-000000000011', 'P101.I50', '2016-04-21', '50', 'Lateral ceph');
INSERT INTO TimepointImages VALUES ('e7f28a40-0000-4000-8000-000000000003', '9a3e5b20-0000-4000-8000-000000000001', 'c41d7e30-0000-4000-8000-000000000011', 'P101.I51', '2016-04-21', '51', 'Panoramic');
INSERT INTO TimepointImages VALUES ('e7f28a40-0000-4000-8000-000000000004', '9a3e5b20-0000-4000-8000-000000000001', 'c41d7e30-0000-4000-8000-000000000011', 'P101.I52', '2016-04-21', '52', 'Frontal');
INSERT INTO TimepointImages VALUES ('e7f28a40-0000-4000-8000-000000000005', '9a3e5b20-0000-4000-8000-000000000001', 'c41d7e30-0000-4000-8000-000000000011', 'P101.I10', '2016-04-21', '10', 'Profile');
INSERT INTO TimepointImages VALUES ('e7f28a40-0000-4000-8000-000000000006', '9a3e5b20-0000-4000-8000-000000000002', 'c41d7e30-0000-4000-8000-000000000020', 'P200.I50', '2018-01-15', '50', 'Lateral ceph');
