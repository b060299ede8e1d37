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

-- ---------------------------------------------------------------------------------------------
-- The named views (Mainform.barListItem1_ListItemClick) and Zeitimport. Mandant (SMAKEY) 1,
-- Niederlassung (SNLKEY) 1; persons are the SPE rows above (101, 102; 103 left in June 2026).
-- Views: December 2026 (Lohn Faktur, Anfangs-Stunde, Zeitimport), November 2026 (Sollstunden,
-- the REG period), October 2026 (Bestellscheine, no period), June-December 2026 (Abwesenheiten).
CREATE TABLE SOB (SMAKEY INT, SNLKEY INT, SOBKEY INT, SOB_NAME1 VARCHAR(60), SOB_NAME2 VARCHAR(60),
  SOGKEY INT, SSAKEY INT, TBLKEY INT, SKUKEY INT, TBSKEY INT);
CREATE TABLE SOG (SMAKEY INT, SOGKEY INT, SOG_BEZ VARCHAR(60));
CREATE TABLE SSA (SMAKEY INT, SNLKEY INT, SSAKEY INT, SSA_TEXT1 VARCHAR(60));
CREATE TABLE TBL (TBLKEY INT, TBL_BLAND VARCHAR(60));
CREATE TABLE SNL (SMAKEY INT, SNLKEY INT, SNL_NAME VARCHAR(60));
CREATE TABLE SKU (SMAKEY INT, SNLKEY INT, SKUKEY INT, SKU_NAME1 VARCHAR(60), SSAKEY INT, TKBKEY INT,
  TKGKEY INT, TKTKEY INT);
CREATE TABLE TKB (SMAKEY INT, TKBKEY INT, TKB_BRANCHE VARCHAR(60));
CREATE TABLE TKG (SMAKEY INT, TKGKEY INT, TKG_BEZ VARCHAR(60));
CREATE TABLE TKT (SMAKEY INT, TKTKEY INT, TKT_GEBIET VARCHAR(60));
CREATE TABLE TOB (TOBKEY INT, TOB_BEZ VARCHAR(60));
CREATE TABLE ALA (ALAKEY INT, ALA_BEZ VARCHAR(60));
CREATE TABLE SLK (SMAKEY INT, SLKKEY INT, SLK_BEZ VARCHAR(60));
CREATE TABLE TPK (SMAKEY INT, TPKKEY VARCHAR(10), TPK_BEZ VARCHAR(60));
-- Pay records; Lohn Betrag = BETR x (ZUSPRZ/100 or 1) x (MENGE when MIN is 0, else MIN/60)
CREATE TABLE BLO (SMAKEY INT, SNLKEY INT, TOBKEY INT, SOBKEY INT, SKSKEY INT, SPEKEY INT, AAKKEY VARCHAR(10),
  ALAKEY INT, BLO_AbrechnungsGruppe VARCHAR(10), BLO_DATUM DATE, AAZ_NormalArbeitszeit BIT(1), BLO_MIN INT,
  BLO_BETR DECIMAL(10,2), BLO_ZUSPRZ DECIMAL(6,2), BLO_MENGE DECIMAL(10,2));
-- Invoices and their lines (RKO_RECHNR 0: not yet booked)
CREATE TABLE RKO (SMAKEY INT, SNLKEY INT, RKOKEY INT, TOBKEY INT, SOBKEY INT, SKUKEY INT, SPEKEY INT,
  TBSKEY INT, RKO_ART CHAR(1), RKO_RECHNR INT, RKO_BUCHDAT DATE);
CREATE TABLE RPZ (SMAKEY INT, RKOKEY INT, RPZKEY INT, SOBKEY INT, SKSKEY INT, RPZ_AAKKEY VARCHAR(10),
  AAZ_NormalArbeitszeit BIT(1), TMEKEY VARCHAR(5), RPZ_MENGE DECIMAL(10,2), RPZ_SUMME DECIMAL(10,2),
  RPZ_RBPRZ DECIMAL(6,2));
-- Orders (Bestellscheine), evaluated invoicing (BFA), billing keys (AAK) and their rates (AAZ)
CREATE TABLE TBS (SMAKEY INT, TBSKEY INT, TBS_STATUS CHAR(1), TBS_Bez VARCHAR(60), TBS_BEGDAT DATE,
  TBS_ENDDAT DATE, TBS_ErstellDatum DATE, TBS_AuftrSumme DECIMAL(12,2), TBS_KreditorNr VARCHAR(20),
  TBS_VORNAME VARCHAR(30), TBS_NAME VARCHAR(30), TBS_TEL VARCHAR(20), TBS_FAX VARCHAR(20),
  TBS_MOBILTEL VARCHAR(20), TBS_EMAIL VARCHAR(60), TBS_Rahmenvertrag BIT(1), TARKEY INT);
CREATE TABLE TAR (TARKEY INT, TAR_ANREDE VARCHAR(20));
CREATE TABLE BFA (SMAKEY INT, ESJKEY INT, SOBKEY INT, BFA_DATUM DATE, BFA_WTPROTWMSH VARCHAR(2), BFA_MIN INT,
  BFA_MENGE DECIMAL(10,2), BFA_BETR DECIMAL(10,2), BFA_ZUSPRZ DECIMAL(6,2));
CREATE TABLE AAK (SMAKEY INT, SMAKEY_Einsatz INT, SNLKEY_Heimat INT, SNLKEY_Einsatz INT, AAK_ID INT,
  AAKKEY VARCHAR(10), SOBKEY INT, SPEKEY INT, AAK_VONDATUM DATE, AAK_BISDATUM DATE, AAK_STATUS CHAR(1),
  TPKKEY VARCHAR(10));
CREATE TABLE AAZ (SMAKEY INT, AZTKEY INT, AAK_ID INT, AAKKEY VARCHAR(10), SOBKEY INT, AAK_VONDATUM DATE,
  AAZ_KDEBETR DECIMAL(10,2));
-- Time sheet records: work (TPKKEY '') and absences (TPKKEY set); times as hour + minute
CREATE TABLE ESJ (ESJKEY INT, SMAKEY INT, SPEKEY INT, SOBKEY INT, TBSKEY INT, ESJ_DATUM DATE, ESJ_VONSTD INT,
  ESJ_VONMIN INT, ESJ_BISSTD INT, ESJ_BISMIN INT, ESJ_Arbeitszeit INT, SLKKEY INT, AAKKEY VARCHAR(10),
  ESJ_DISKZ VARCHAR(2), SMAKEY_Heimat INT, SNLKEY_Heimat INT, SNLKEY_Einsatz INT, ESJ_STDNWNR INT,
  ESJ_STDNWUEBNKZ INT, ESJ_SLKANFAKT INT, ESJ_BEWERTET BIT(1), TPKKEY VARCHAR(10));
-- Sollstunden: weekly working days (spl_arbtnr1 = Monday .. 7 = Sunday), hours per day / month,
-- calendar (TTTKEY F = holiday), parameters 803 / 960, planned object minutes
CREATE TABLE SPL (SMAKEY INT, SPEKEY INT, spl_arbtnr1 BIT(1), spl_arbtnr2 BIT(1), spl_arbtnr3 BIT(1),
  spl_arbtnr4 BIT(1), spl_arbtnr5 BIT(1), spl_arbtnr6 BIT(1), spl_arbtnr7 BIT(1), spl_arbtF BIT(1),
  SPL_PAZTGL DECIMAL(6,2), SPL_MNORMAZ DECIMAL(6,2));
CREATE TABLE KTK (SMAKEY INT, SOBKEY INT, TBLKEY INT, KTKKEY DATE, TTTKEY VARCHAR(2));
CREATE TABLE TPA (SMAKEY INT, TPAKEY INT, TPA_FLOGICAL BIT(1));
CREATE TABLE SLP (SMAKEY INT, SOBKEY INT, SLZ_Datum DATE, SLP_SummeMinuten INT, SLKKEY INT, SLK_BEZ VARCHAR(60));
-- Staff assigned to objects
CREATE TABLE DPO (SMAKEY INT, SMAKEY_Heimat INT, SOBKEY INT, SPEKEY INT, DPO_STATUS CHAR(1));

INSERT INTO SOB VALUES (1, 1, 10, 'Rathaus', 'Haupteingang', 1, 1, 1, 1, 1),
 (1, 1, 20, 'Schule Nord', 'Turnhalle', 2, 1, 1, 2, 1), (1, 2, 30, 'Klinik Haus B', 'Station 3', 1, 2, 2, 2, 2),
 (1, 1, 40, 'Lager Ost', '', 1, 1, 1, 1, 0);
INSERT INTO SOG VALUES (1, 1, 'Verwaltung'), (1, 2, 'Schulen');
INSERT INTO SSA VALUES (1, 1, 1, 'Gebäudereinigung'), (1, 2, 2, 'Sonderreinigung');
INSERT INTO TBL VALUES (1, 'Hamburg'), (2, 'Sachsen');
INSERT INTO SNL VALUES (1, 1, 'Hamburg'), (1, 2, 'Dresden');
INSERT INTO SKU VALUES (1, 1, 1, 'Stadt Hamburg', 1, 1, 1, 1), (1, 1, 2, 'Bildungswerk Nord', 1, 2, 1, 2);
INSERT INTO TKB VALUES (1, 1, 'Öffentliche Hand'), (1, 2, 'Bildung');
INSERT INTO TKG VALUES (1, 1, 'Großkunde');
INSERT INTO TKT VALUES (1, 1, 'Nord'), (1, 2, 'Ost');
INSERT INTO TOB VALUES (1, 'Reinigung');
INSERT INTO ALA VALUES (100, 'Grundlohn'), (110, 'Pauschale'), (120, 'Zuschlag');
INSERT INTO SLK VALUES (1, 1, 'Unterhaltsreinigung'), (1, 2, 'Glasreinigung');
INSERT INTO TPK VALUES (1, 'U', 'Urlaub'), (1, 'K', 'Krank');

-- December: object 10 Lohn 12 x 2.5 h + 20 x 50 % x 2 h = 50; object 20 15 x 10 h + 15 x 10 = 300;
-- SNLKEY 2 is left out by "= 1;= 1". November rows: Ist-Stunden of the Sollstunden view.
INSERT INTO BLO VALUES
 (1, 1, 1, 10, 1, 101, 'U1', 100, 'L1', '2026-12-01', 1, 150, 12.00, 0, 0),
 (1, 1, 1, 10, 1, 101, 'U1', 120, 'L1', '2026-12-01', 0, 120, 20.00, 50, 0),
 (1, 1, 1, 20, 1, 102, 'U1', 100, 'L1', '2026-12-01', 1, 600, 15.00, 0, 0),
 (1, 1, 1, 20, 1, 101, 'G1', 110, 'L1', '2026-12-02', 0, 0, 15.00, 0, 10),
 (1, 2, 1, 30, 1, 102, 'U1', 100, 'L1', '2026-12-03', 1, 480, 15.00, 0, 0),
 (1, 1, 1, 10, 1, 101, 'U1', 100, 'L1', '2026-11-03', 1, 480, 12.00, 0, 0),
 (1, 1, 1, 10, 1, 101, 'U1', 100, 'L1', '2026-11-10', 1, 450, 12.00, 0, 0),
 (1, 1, 1, 20, 2, 101, 'G1', 100, 'L1', '2026-11-05', 1, 120, 14.00, 0, 0),
 (1, 1, 1, 20, 1, 102, 'U1', 100, 'L1', '2026-11-04', 1, 240, 15.00, 0, 0);

-- December invoices (no order): object 10 100 (4 h), object 20 250 (10 h) + 150 material; October:
-- Bestellschein invoices (printed 200 less 5 % = 190, unbooked 120, printed 80; type A left out).
INSERT INTO RKO VALUES
 (1, 1, 101, 1, 10, 1, 0, 0, 'R', 6001, '2026-12-31'), (1, 1, 102, 1, 20, 2, 0, 0, 'R', 6002, '2026-12-31'),
 (1, 2, 103, 1, 30, 2, 0, 0, 'R', 6003, '2026-12-31'),
 (1, 1, 201, 1, 10, 1, 0, 1, 'R', 5001, '2026-10-31'), (1, 1, 202, 1, 20, 2, 0, 1, 'R', 0, '2026-10-31'),
 (1, 1, 203, 1, 30, 2, 0, 2, 'G', 5002, '2026-10-31'), (1, 1, 204, 1, 30, 2, 0, 2, 'A', 5003, '2026-10-31');
INSERT INTO RPZ VALUES
 (1, 101, 11, 10, 1, 'U1', 1, '1', 4, 100.00, 0), (1, 102, 12, 20, 1, 'U1', 1, '1', 10, 250.00, 0),
 (1, 102, 13, 20, 2, '', 0, '', 1, 150.00, 0), (1, 103, 14, 30, 1, 'U1', 1, '1', 3, 75.00, 0),
 (1, 201, 1, 10, 1, 'U1', 1, '1', 8, 200.00, 5), (1, 202, 2, 20, 1, 'U1', 1, '1', 6, 120.00, 0),
 (1, 203, 3, 30, 1, 'U1', 1, '1', 4, 80.00, 0), (1, 204, 4, 30, 1, '', 0, '', 1, 500.00, 0);

INSERT INTO TBS VALUES
 (1, 1, 'A', 'Unterhaltsreinigung 2026', '2026-01-01', '2026-12-31', '2025-12-10', 1000.00, 'K-4711',
  'Petra', 'Lange', '040 1234', '040 1235', '0170 111', 'lange@example.org', 1, 2),
 (1, 2, 'A', 'Grundreinigung Klinik', '2026-10-01', '2026-10-31', '2026-09-20', 500.00, 'K-4712',
  'Uwe', 'Brandt', '0351 987', '', '', 'brandt@example.org', 0, 1),
 (1, 3, 'E', 'Altauftrag', '2025-01-01', '2025-12-31', '2024-12-01', 800.00, 'K-4711',
  'Petra', 'Lange', '040 1234', '', '', '', 0, 2);
INSERT INTO TAR VALUES (1, 'Herr'), (2, 'Frau');
-- ESJ 21 (order 1, flag 2): 2 h x 15 + 2 h x 15 x 50 % = 45 (the 0-rate row adds 0);
-- ESJ 22 (no order, flag 3, object 30 -> order 2): 2 x 25 = 50; ESJ 23 (flag 1) is not counted here.
INSERT INTO BFA VALUES
 (1, 21, 10, '2026-10-05', 'H', 120, 0, 15.00, 0), (1, 21, 10, '2026-10-06', 'H', 120, 0, 15.00, 50),
 (1, 21, 10, '2026-10-07', '', 60, 0, 0, 0), (1, 22, 30, '2026-10-06', 'S', 0, 2, 25.00, 0),
 (1, 23, 20, '2026-10-07', 'H', 450, 0, 20.00, 0);
-- ESJ 23 (person 102, object 20, 450 min) meets AAK 1 at 20 -> 150; ESJ 24 (person 102, object 10,
-- 60 min) has no key of its own and falls back to AAK 2 at 30 -> 30; AAK 3 expired in 2025.
-- ESJ 26 (no order, flag 1, object 30 -> order 2, 120 min) meets AAK 4 at 25 -> 50.
INSERT INTO AAK VALUES
 (1, 1, 0, 0, 1, 'U1', 20, 102, '2026-01-01', NULL, 'A', ''),
 (1, 1, 0, 0, 2, 'U1', 10, 101, '2026-01-01', '2026-12-31', 'A', ''),
 (1, 1, 0, 0, 3, 'U1', 20, 102, '2025-01-01', '2025-12-31', 'A', ''),
 (1, 1, 0, 0, 4, 'U1', 30, 102, '2026-01-01', '2026-12-31', 'A', '');
INSERT INTO AAZ VALUES (1, 1, 1, 'U1', 20, '2026-01-01', 20.00), (1, 1, 2, 'U1', 10, '2026-01-01', 30.00),
 (1, 1, 3, 'U1', 20, '2025-01-01', 18.00), (1, 1, 4, 'U1', 30, '2026-01-01', 25.00);

-- 1-4: December work (07:30-10:15, 13:00-16:00, 18:00-24:00, 11:00-12:30); 11-13 absences (spread
-- over two objects / on an object / person without assignment); 21-26 October, for Bestellscheine.
INSERT INTO ESJ VALUES
 (1, 1, 101, 10, 0, '2026-12-01', 7, 30, 10, 15, 165, 1, 'U1', 'D', 1, 1, 1, 7001, 0, 0, 1, ''),
 (2, 1, 102, 20, 0, '2026-12-01', 13, 0, 16, 0, 180, 1, 'U1', 'D', 1, 1, 1, 7002, 0, 0, 0, ''),
 (3, 1, 101, 20, 0, '2026-12-02', 18, 0, 24, 0, 360, 2, 'G1', 'D', 1, 1, 1, 7003, 0, 0, 1, ''),
 (4, 1, 102, 10, 0, '2026-12-02', 11, 0, 12, 30, 90, 1, 'U1', 'N', 1, 1, 1, 7004, 0, 0, 0, ''),
 (11, 1, 101, 0, 0, '2026-12-14', 0, 0, 0, 0, 480, 0, 'UR', 'A', 1, 1, 1, 7011, 0, 0, 0, 'U'),
 (12, 1, 102, 20, 0, '2026-12-15', 0, 0, 0, 0, 240, 0, 'KR', 'A', 1, 1, 1, 7012, 0, 0, 0, 'K'),
 (13, 1, 103, 0, 0, '2026-06-15', 0, 0, 0, 0, 480, 0, 'UR', 'A', 1, 1, 1, 7013, 0, 0, 0, 'U'),
 (21, 1, 101, 10, 1, '2026-10-05', 6, 0, 8, 0, 120, 1, 'U1', 'D', 1, 1, 1, 7021, 2, 1, 1, ''),
 (22, 1, 102, 30, 0, '2026-10-06', 6, 0, 8, 0, 120, 1, 'U1', 'D', 1, 1, 1, 7022, 3, 1, 1, ''),
 (23, 1, 102, 20, 1, '2026-10-07', 6, 0, 13, 30, 450, 1, 'U1', 'D', 1, 1, 1, 7023, 1, 1, 0, ''),
 (24, 1, 102, 10, 1, '2026-10-08', 6, 0, 7, 0, 60, 1, 'U1', 'D', 1, 1, 1, 7024, 0, 1, 0, ''),
 (25, 1, 101, 40, 0, '2026-10-09', 6, 0, 7, 0, 60, 1, 'U1', 'D', 1, 1, 1, 7025, 0, 1, 0, ''),
 (26, 1, 102, 30, 0, '2026-10-09', 6, 0, 8, 0, 120, 1, 'U1', 'D', 1, 1, 1, 7026, 1, 1, 0, '');

-- November 2026 (REG period): 101 works Mon-Fri 8 h (21 days = 168), 102 Mon/Wed/Fri 4 h (13 days
-- = 52); 803 true sums the daily hours. Object 10 plans 90 + 60 = 150 min = 2.5 h, object 20 480 min.
INSERT INTO SPL VALUES (1, 101, 1, 1, 1, 1, 1, 0, 0, 1, 8.00, 160.00), (1, 102, 1, 0, 1, 0, 1, 0, 0, 1, 4.00, 52.00),
 (1, 103, 1, 1, 1, 1, 1, 0, 0, 1, 8.00, 160.00);
INSERT INTO KTK VALUES (1, 0, 0, '2026-12-25', 'F'), (1, 0, 2, '2026-11-18', 'F');
INSERT INTO TPA VALUES (0, 803, 1), (1, 960, 1);
INSERT INTO SLP VALUES (1, 10, '2026-11-03', 90, 1, 'Unterhaltsreinigung'), (1, 10, '2026-11-10', 60, 1, 'Unterhaltsreinigung'),
 (1, 20, '2026-11-04', 480, 2, 'Glasreinigung'), (1, 30, '2026-11-05', 600, 1, 'Unterhaltsreinigung');
INSERT INTO DPO VALUES (1, 1, 10, 101, 'A'), (1, 1, 20, 101, 'A'), (1, 1, 30, 101, 'I'), (1, 1, 20, 102, 'A');

INSERT INTO PIV_QUERY VALUES
 (4, 'A', 'SELECT e.ESJ_DATUM, p.SPE_NAME1, o.SOB_NAME1, e.ESJ_VONSTD * 60 + e.ESJ_VONMIN AS ''Von (Ist)'', e.ESJ_BISSTD * 60 + e.ESJ_BISMIN AS ''Bis (Ist)'' FROM PUB.ESJ e LEFT OUTER JOIN PUB.SPE p ON e.SMAKEY = p.SMAKEY AND e.SPEKEY = p.SPEKEY LEFT OUTER JOIN PUB.SOB o ON e.SMAKEY = o.SMAKEY AND e.SOBKEY = o.SOBKEY WHERE e.SMAKEY = 1 AND e.TPKKEY = '''' AND e.ESJ_DATUM >= TO_DATE(vondatum) AND e.ESJ_DATUM <= TO_DATE(bisdatum)',
  'Zeitimport', '', 1, 'ADMIN', 40),
 (5, 'A', '= 1;= 1', 'Lohn Faktur Auswertung (Objektbezogen)', '', 1, 'ADMIN', 50),
 (6, 'A', '= 1;= 1', 'Lohn Faktur Auswertung (Kundenbezogen)', '', 1, 'ADMIN', 60),
 (7, 'A', '= 1;= 1', 'Lohn Faktur Auswertung einfach', '', 1, 'ADMIN', 70),
 (8, 'A', 'SELECT e.SPEKEY, e.SOBKEY, o.SKUKEY, e.ESJ_DATUM, e.ESJ_VONSTD, e.ESJ_VONSTD AS ''Von-Stunden'', e.ESJ_VONMIN, e.ESJ_BISSTD, e.ESJ_BISMIN, e.SLKKEY, e.ESJ_DISKZ, e.SNLKEY_Heimat, e.SNLKEY_Einsatz, p.SPE_NAME1, o.SOB_NAME1, k.SKU_NAME1, s.SLK_BEZ, e.ESJ_Arbeitszeit, e.ESJ_BEWERTET AS ''Bewertet'', CONCAT(LPAD(e.ESJ_VONSTD, 2, ''0''), '':'', LPAD(e.ESJ_VONMIN, 2, ''0'')) AS ''Uhrzeit'', 1 AS ''Anzahl'', e.ESJ_VONSTD AS ''Beginn'' FROM PUB.ESJ e LEFT OUTER JOIN PUB.SPE p ON e.SMAKEY = p.SMAKEY AND e.SPEKEY = p.SPEKEY LEFT OUTER JOIN PUB.SOB o ON e.SMAKEY = o.SMAKEY AND e.SOBKEY = o.SOBKEY LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SKUKEY = k.SKUKEY LEFT OUTER JOIN PUB.SLK s ON e.SMAKEY = s.SMAKEY AND e.SLKKEY = s.SLKKEY WHERE e.SMAKEY = 1 AND e.TPKKEY = '''' AND e.ESJ_DATUM >= TO_DATE(vondatum) AND e.ESJ_DATUM <= TO_DATE(bisdatum)',
  'Anzahl Mitarbeiter pro Anfangs-Stunde', '', 1, 'ADMIN', 80),
 (9, 'A', '= 1', 'Bestellscheine', '', 1, 'ADMIN', 90),
 (10, 'A', 'SELECT b.TOB_BEZ, l.SPEKEY, l.AAKKEY, l.BLO_AbrechnungsGruppe, l.BLO_DATUM, l.BLO_MIN / 60 AS ''Ist-Stunden'', l.BLO_BETR * (CASE WHEN l.BLO_ZUSPRZ > 0 THEN l.BLO_ZUSPRZ / 100 ELSE 1 END) * (CASE WHEN l.BLO_MIN = 0 THEN l.BLO_MENGE ELSE l.BLO_MIN / 60 END) AS ''Ist-Betrag'', l.ALAKEY, l.SKSKEY, l.BLO_BETR AS ''Satz'', l.BLO_MENGE AS ''Tage / Menge'', l.BLO_ZUSPRZ AS ''Prozent'', p.SPE_NAME1, a.ALA_BEZ, l.SOBKEY, o.SOB_NAME1, o.SKUKEY, k.SKU_NAME1, l.SNLKEY, n.SNL_NAME, l.AAZ_NormalArbeitszeit, p.SPE_EINTRDAT, p.SPE_AUSTRDAT, o.TBLKEY FROM PUB.BLO l INNER JOIN PUB.SPE p ON l.SMAKEY = p.SMAKEY AND l.SPEKEY = p.SPEKEY LEFT OUTER JOIN PUB.TOB b ON l.TOBKEY = b.TOBKEY LEFT OUTER JOIN PUB.ALA a ON l.ALAKEY = a.ALAKEY LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SOBKEY = o.SOBKEY LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SKUKEY = k.SKUKEY LEFT OUTER JOIN PUB.SNL n ON l.SMAKEY = n.SMAKEY AND l.SNLKEY = n.SNLKEY WHERE l.SMAKEY = 1 AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum)',
  'Lohnabrechnung gesamt mit Sollstunden', '', 1, 'ADMIN', 100),
 (11, 'A', 'SELECT e.SPEKEY, e.SOBKEY, o.SKUKEY, e.ESJ_DATUM, e.SLKKEY, e.AAKKEY, e.SMAKEY_Heimat, e.SNLKEY_Heimat, e.SNLKEY_Einsatz, e.ESJ_STDNWNR, p.SPE_NAME1, o.SOB_NAME1, o.SOB_NAME2, k.SKU_NAME1, s.SLK_BEZ, e.ESJ_Arbeitszeit, e.TPKKEY, t.TPK_BEZ, e.ESJ_Arbeitszeit / 60 AS ''Stunden'', 1 AS ''Anzahl'', e.ESJ_DISKZ AS ''Dispo-Kennz.'', e.ESJ_BEWERTET AS ''Bewertet'', CONCAT(LPAD(e.ESJ_VONSTD, 2, ''0''), '':'', LPAD(e.ESJ_VONMIN, 2, ''0'')) AS ''Uhrzeit'' FROM PUB.ESJ e LEFT OUTER JOIN PUB.SPE p ON e.SMAKEY = p.SMAKEY AND e.SPEKEY = p.SPEKEY LEFT OUTER JOIN PUB.SOB o ON e.SMAKEY = o.SMAKEY AND e.SOBKEY = o.SOBKEY LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SKUKEY = k.SKUKEY LEFT OUTER JOIN PUB.SLK s ON e.SMAKEY = s.SMAKEY AND e.SLKKEY = s.SLKKEY LEFT OUTER JOIN PUB.TPK t ON e.SMAKEY = t.SMAKEY AND e.TPKKEY = t.TPKKEY WHERE e.SMAKEY = 1 AND e.TPKKEY <> '''' AND e.ESJ_DATUM >= TO_DATE(vondatum) AND e.ESJ_DATUM <= TO_DATE(bisdatum)',
  'Abwesenheiten pro Objekt', '', 1, 'ADMIN', 110);

-- Lohn %, Differenz %, Lohn Ø-Satz and Faktur Ø-Satz are computed by Mainform.pivotGrid_CustomSummary,
-- which tells them apart by FieldName: their Feldname is their caption (no such column).
INSERT INTO PIV_Fields VALUES
 (4, 'Row', 0, 'Datum', 'Datum', 'ESJ_DATUM', 'Date'), (4, 'Row', 1, 'Mitarbeiter', 'Mitarbeiter', 'SPE_NAME1', ''),
 (4, 'Data', 0, 'Von (Ist)', 'Von (Ist)', 'Von (Ist)', 'Time'), (4, 'Data', 1, 'Bis (Ist)', 'Bis (Ist)', 'Bis (Ist)', 'Time'),
 (5, 'Row', 0, 'Objektgruppe', 'Objektgruppe', 'SOG_BEZ', ''), (5, 'Row', 1, 'Objekt', 'Objekt', 'SOB_NAME1', ''),
 (5, 'Column', 0, 'Monat', 'Monat', 'BLO_DATUM', 'DateMonth'), (5, 'Filter', 0, 'Bundesland', 'Bundesland', 'TBL_BLAND', ''),
 (5, 'Data', 0, 'Lohn Betrag', 'Lohn Betrag', 'Lohn Betrag', 'Decimal'),
 (5, 'Data', 1, 'Faktur Betrag', 'Faktur Betrag', 'Faktur Betrag', 'Decimal'),
 (5, 'Data', 2, 'Differenz Betrag', 'Differenz Betrag', 'Differenz Betrag', 'Decimal'),
 (5, 'Data', 3, 'Lohn %', 'Lohn %', 'Lohn %', 'Percentage'),
 (5, 'Data', 4, 'Lohn Ø-Satz', 'Lohn Ø-Satz', 'Lohn Ø-Satz', 'CustomSummary'),
 (6, 'Row', 0, 'Kunde', 'Kunde', 'SKU_NAME1', ''), (6, 'Row', 1, 'Branche', 'Branche', 'TKB_BRANCHE', ''),
 (6, 'Filter', 0, 'Gebiet', 'Gebiet', 'TKT_GEBIET', ''),
 (6, 'Data', 0, 'Lohn Betrag', 'Lohn Betrag', 'Lohn Betrag', 'Decimal'),
 (6, 'Data', 1, 'Faktur Betrag', 'Faktur Betrag', 'Faktur Betrag', 'Decimal'),
 (6, 'Data', 2, 'Differenz %', 'Differenz %', 'Differenz %', 'Percentage'),
 (6, 'Data', 3, 'Faktur Ø-Satz', 'Faktur Ø-Satz', 'Faktur Ø-Satz', 'CustomSummary'),
 (7, 'Row', 0, 'Objekt', 'Objekt', 'SOB_NAME1', ''),
 (7, 'Data', 0, 'Lohn Betrag', 'Lohn Betrag', 'Lohn Betrag', 'Decimal'),
 (7, 'Data', 1, 'Faktur Betrag', 'Faktur Betrag', 'Faktur Betrag', 'Decimal'),
 (7, 'Data', 2, 'Differenz Betrag', 'Differenz Betrag', 'Differenz Betrag', 'Decimal'),
 (7, 'Data', 3, 'Lohn %', 'Lohn %', 'Lohn %', 'Percentage'),
 (7, 'Data', 4, 'Differenz %', 'Differenz %', 'Differenz %', 'Percentage'),
 (7, 'Data', 5, 'Lohn Ø-Satz', 'Lohn Ø-Satz', 'Lohn Ø-Satz', 'CustomSummary'),
 (7, 'Data', 6, 'Faktur Ø-Satz', 'Faktur Ø-Satz', 'Faktur Ø-Satz', 'CustomSummary'),
 (8, 'Row', 0, 'Tageszeit', 'Tageszeit', 'Von-Stunden', 'CustomGroup'), (8, 'Row', 1, 'Stunde', 'Stunde', 'Von-Stunden', ''),
 (8, 'Column', 0, 'Datum', 'Datum', 'ESJ_DATUM', 'Date'), (8, 'Data', 0, 'Mitarbeiter', 'Mitarbeiter', 'Anzahl', ''),
 (9, 'Row', 0, 'Bestellschein', 'Bestellschein', 'TBS_Bez', ''), (9, 'Row', 1, 'Objekt', 'Objekt', 'SOB_NAME1', ''),
 (9, 'Data', 0, 'Rechnungsbetrag gesamt', 'Rechnungsbetrag gesamt', 'Rechnungsbetrag gesamt', 'Decimal'),
 (9, 'Data', 1, 'gedruckte Rechnungen', 'gedruckte Rechnungen', 'gedruckte Rechnungen', 'Decimal'),
 (9, 'Data', 2, 'ungebuchte Rechnungen', 'ungebuchte Rechnungen', 'ungebuchte Rechnungen', 'Decimal'),
 (9, 'Data', 3, 'Bewertete Summe', 'Bewertete Summe', 'Bewertete Summe', 'Decimal'),
 (9, 'Data', 4, 'geplante Summe', 'geplante Summe', 'geplante Summe', 'Decimal'),
 (9, 'Data', 5, 'Differenz Zeile', 'Differenz Zeile', 'Differenz Zeile', 'Decimal'),
 (9, 'Data', 6, 'Differenz Gesamt', 'Differenz Gesamt', 'Differenz Gesamt', 'Decimal'),
 (10, 'Row', 0, 'Mitarbeiter', 'Mitarbeiter', 'SPE_NAME1', ''), (10, 'Row', 1, 'Objekt', 'Objekt', 'SOB_NAME1', ''),
 (10, 'Column', 0, 'Monat', 'Monat', 'BLO_DATUM', 'DateMonth'),
 (10, 'Data', 0, 'Ist-Stunden', 'Ist-Stunden', 'Ist-Stunden', 'Decimal'),
 (10, 'Data', 1, 'Soll-Stunden', 'Soll-Stunden', 'Soll-Stunden', 'Decimal'),
 (10, 'Data', 2, 'Differenz Soll-Ist', 'Differenz Soll-Ist', 'Differenz Soll-Ist', 'CustomSummary'),
 (10, 'Data', 3, 'Soll-Stunden Objekt', 'Soll-Stunden Objekt', 'Soll-Stunden Objekt', 'Decimal'),
 (10, 'Data', 4, 'Differenz Soll-Ist Objekt', 'Differenz Soll-Ist Objekt', 'Differenz Soll-Ist Objekt', 'CustomSummary'),
 (11, 'Row', 0, 'Objekt', 'Objekt', 'SOB_NAME1', ''), (11, 'Row', 1, 'Mitarbeiter', 'Mitarbeiter', 'SPE_NAME1', ''),
 (11, 'Column', 0, 'Abwesenheit', 'Abwesenheit', 'TPK_BEZ', ''),
 (11, 'Data', 0, 'Stunden', 'Stunden', 'Stunden', 'Decimal'), (11, 'Data', 1, 'Anzahl', 'Anzahl', 'Anzahl', '');
