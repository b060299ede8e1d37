-- Stand-in for the ERP database (Progress, schema PUB), played by MariaDB: the tables and columns
-- that QuateFen reads, the function TO_DATE, the program's user and small sample data.
DROP DATABASE IF EXISTS PUB;
CREATE DATABASE PUB CHARACTER SET utf8mb4;
USE PUB;

CREATE OR REPLACE USER 'quatefen'@'localhost' IDENTIFIED BY 'quatefen';
GRANT ALL ON PUB.* TO 'quatefen'@'localhost';

-- Progress' TO_DATE(text, 'DD.MM.YYYY'); the code always passes that format.
CREATE FUNCTION TO_DATE(s VARCHAR(20), f VARCHAR(20)) RETURNS DATE DETERMINISTIC
  RETURN STR_TO_DATE(s, '%d.%m.%Y');

-- View definitions (RallanoQuery.ReadQuerys)
CREATE TABLE PIV_QUERY (
  Query_ID INT PRIMARY KEY, Typ VARCHAR(10), SQL_Query TEXT, Ansicht VARCHAR(100),
  Benutzerliste VARCHAR(200), KzAuslieferung BIT(1), AENBEN VARCHAR(30), AnzReihenfolge INT);
CREATE TABLE PIV_Fields (
  Query_ID INT, Positionierung VARCHAR(10), PosIndex INT, Caption VARCHAR(100), Name VARCHAR(100),
  Feldname VARCHAR(100), Gruppierung VARCHAR(30));
-- Per-user settings (Mainform_Load): reg_log2 true gives the period of "Lohnabrechnung gesamt mit Sollstunden".
CREATE TABLE REG (TBNKEY VARCHAR(30), REGKEY VARCHAR(30), reg_dat1 DATE, reg_dat2 DATE, reg_log2 BIT(1));

-- Kontakthistorie: contacts with customers
CREATE TABLE KTH (SMAKEY INT, KTHKEY INT, KTH_DATUM DATE, KTH_ART VARCHAR(30), SKU_NAME1 VARCHAR(60),
  KTH_BEARBEITER VARCHAR(30), KTH_DAUER DECIMAL(10,2));
-- Personalstamm (Typ P): staff master data, no period
CREATE TABLE SPE (SMAKEY INT, SPEKEY INT, SPE_NAME1 VARCHAR(60), SPE_ORT VARCHAR(60), SPE_EINTRDAT DATE,
  SPE_AUSTRDAT DATE, SPE_STUNDEN DECIMAL(10,2));

INSERT INTO PIV_QUERY VALUES
 (1, 'A', 'SELECT k.KTH_DATUM, k.KTH_ART, k.SKU_NAME1, k.KTH_BEARBEITER, k.KTH_DAUER AS ''Dauer'' FROM PUB.KTH k WHERE k.SMAKEY = 1 AND k.KTH_DATUM >= TO_DATE(vondatum) AND k.KTH_DATUM <= TO_DATE(bisdatum)',
  'Kontakthistorie', '', b'1', 'ADMIN', 10),
 (2, 'P', 'SELECT p.SPEKEY, p.SPE_NAME1, p.SPE_ORT, p.SPE_EINTRDAT, p.SPE_STUNDEN FROM PUB.SPE p WHERE p.SMAKEY = 1',
  'Personalstamm', '', b'1', 'ADMIN', 20),
 (3, 'A', 'SELECT k.KTH_ART, COUNT(*) AS ''Anzahl'' FROM PUB.KTH k GROUP BY k.KTH_ART',
  'Kontaktarten (Entwurf)', '', b'0', 'ADMIN', 30);

INSERT INTO PIV_Fields VALUES
 (1, 'Row', 0, 'Kunde', 'Kunde', 'SKU_NAME1', ''),
 (1, 'Row', 1, 'Bearbeiter', 'Bearbeiter', 'KTH_BEARBEITER', ''),
 (1, 'Column', 0, 'Art', 'Art', 'KTH_ART', ''),
 (1, 'Data', 0, 'Dauer', 'Dauer', 'Dauer', 'Decimal'),
 (1, 'Data', 1, 'Anzahl', 'Anzahl', 'KTH_ART', 'Count'),
 (1, 'Filter', 0, 'Monat', 'Monat', 'KTH_DATUM', 'DateMonth'),
 (2, 'Row', 0, 'Name', 'Name', 'SPE_NAME1', ''),
 (2, 'Column', 0, 'Ort', 'Ort', 'SPE_ORT', 'Alphabetical'),
 (2, 'Data', 0, 'Stunden', 'Stunden', 'SPE_STUNDEN', 'Decimal'),
 (2, 'Filter', 0, 'Eintritt', 'Eintritt', 'SPE_EINTRDAT', 'DateYear'),
 (3, 'Row', 0, 'Art', 'Art', 'KTH_ART', ''),
 (3, 'Data', 0, 'Anzahl', 'Anzahl', 'Anzahl', '');

INSERT INTO REG VALUES ('ADMIN', 'pivotaufr.p', '2026-11-01', '2026-11-30', b'1');

INSERT INTO KTH VALUES
 (1, 1, '2026-03-02', 'Telefon', 'Stadtwerke Nord', 'Meier', 0.50),
 (1, 2, '2026-03-15', 'Besuch', 'Stadtwerke Nord', 'Meier', 2.00),
 (1, 3, '2026-05-20', 'Telefon', 'Klinik am Park', 'Schulz', 0.25),
 (1, 4, '2026-07-01', 'Telefon', 'Stadtwerke Nord', 'Schulz', 0.75),
 (1, 5, '2026-09-10', 'Besuch', 'Klinik am Park', 'Meier', 1.50),
 (1, 6, '2025-12-01', 'Besuch', 'Klinik am Park', 'Meier', 3.00),
 (2, 7, '2026-03-02', 'Telefon', 'Fremder Mandant', 'Braun', 9.00);

INSERT INTO SPE VALUES
 (1, 101, 'Becker, Anna', 'Hamburg', '2019-04-01', NULL, 38.50),
 (1, 102, 'Yilmaz, Deniz', 'Bremen', '2022-01-15', NULL, 20.00),
 (1, 103, 'Wolf, Jan', 'Hamburg', '2024-08-01', '2026-06-30', 40.00);
