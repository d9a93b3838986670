-- WFC_CardPrint database (SQLite): the tables, views and procedures that the program's SQL names,
-- and the reference rows it can't run without. Dates are kept as text, yyyy-mm-dd hh:mm:ss.
-- Create it with: sqlite3 WFC.db < src/Database/WFC.sql

create table Gen_DistrictMst (DistrictKey integer primary key, DistrictName varchar(50), Code varchar(2), DivisionKey integer);
create table Gen_UnitMst (UnitKey integer primary key, UnitName varchar(100), DistrictKey integer);
create table BOC_TableDetails (DistKey integer, TableName varchar(50));
create table Um_Usermst (LoginID varchar(50) primary key, Password varchar(50), UnitKey integer, WFC_Code varchar(20), WFC_Address varchar(200));

-- The workers' registrations, one table for each division (Garhwal, Kumaon).
create table BOC_LabourRegMst_Grl (LabRegNo varchar(20) primary key, LabourNameEng varchar(100), FatherName varchar(100),
    Gender varchar(10), DOB varchar(25), DateOfReg varchar(25), AadhaarCardNo varchar(12), MobileNo varchar(10),
    TempAddress varchar(200), TempBlock varchar(50), TempDistKey integer, AppFormNo varchar(20), HusbandWifeRegNo varchar(20),
    CardStatus varchar(20));
create table BOC_LabourRegMst_Kmu (LabRegNo varchar(20) primary key, LabourNameEng varchar(100), FatherName varchar(100),
    Gender varchar(10), DOB varchar(25), DateOfReg varchar(25), AadhaarCardNo varchar(12), MobileNo varchar(10),
    TempAddress varchar(200), TempBlock varchar(50), TempDistKey integer, AppFormNo varchar(20), HusbandWifeRegNo varchar(20),
    CardStatus varchar(20));
create view vw_AllLabourRegData as
    select *, 'G' as LabType from BOC_LabourRegMst_Grl
    union all select *, 'K' as LabType from BOC_LabourRegMst_Kmu;
create view vw_AllLabourRegNo as select LabRegNo as LabRegNO, DateOfReg from vw_AllLabourRegData;

create table BOC_LabourRenewalDetail (RenewalKey integer primary key, LabRegNo varchar(20), ReceiptNo varchar(20),
    RenewalDate varchar(25), NextDueDate varchar(25), Amount numeric, UserName varchar(50));
create table BOC_LabourFamilyDetail (FamilyKey integer primary key, LabRegNo varchar(20), MemberName varchar(100),
    MemberRelation varchar(30), Aadhaar varchar(12), MemberGender varchar(10), MemberAge integer, IsNomee bit);
create table SkillDevelopmentAppMst (SkillAppKey integer primary key, LabRegNo varchar(20), ApplicationDate varchar(25),
    BeneficiaryName varchar(100), AadhaarCardNo varchar(12), TrainingType varchar(100), TrainingDuration varchar(30),
    TrainingPlace varchar(100), TrainingHours integer, TrainingAgency varchar(100));

create table Gen_SchemeMst (SchemeKey integer primary key, SchemeName varchar(100));
-- IsOtherNominee holds 'True' or 'False', as SQL Server hands a bit to the program.
create table BOC_SchemeAppMst (SchemeAppKey integer primary key, SchemeKey integer, LabRegNo varchar(20), AppNo varchar(30),
    AppDate varchar(25), StatusText varchar(20), NamiDautherStudent varchar(100), MarriageDate varchar(25),
    MarriageRegNo varchar(30), MarriageRegDate varchar(25), BirthDate varchar(25), BirthRegNo varchar(30),
    BirthRegDate varchar(25), Class varchar(20), FinYear varchar(10), AadhaarCardNo varchar(12), NomineeRLN varchar(30),
    IsOtherNominee varchar(5), AccountNo varchar(20), BankName varchar(100), IFSCCode varchar(11), SchemeGiven bit default 0,
    BiometricStatus bit default 0, SchGivDate varchar(25), DeclationReceivePassbook bit default 0);
create table BOC_SchemeAppDetail (SchemeAppDetailKey integer primary key, SchemeAppKey integer, DateByDLC varchar(25));
create view vw_AllLabourSchemeData_Validation as
    select SchemeAppKey, LabRegNo, AppNo, SchemeKey, AppDate, SchGivDate from BOC_SchemeAppMst where StatusText='Approved';

-- The fingerprint template kept for each registration.
create table BOC_LabourBioMetric (LabRegNo varchar(20) primary key, FingerTemplate text);

create table WFC_SMC_DataProcessingDetails (ProcessKey integer primary key, LabRegNo varchar(20), StatusText varchar(50),
    CardPrintDates varchar(30), UserName varchar(50), SystemIP varchar(50), SystemName nvarchar(100), WFC_Code varchar(20),
    CardPrinted bit, CardPrintType varchar(30));
create table WFC_PrintedLine (PrintedLineKey integer primary key, LabRegNo varchar(20), ReportNo integer, SchemeKey integer,
    ReportNoDescription varchar(50), Heading integer, Lines integer, UserName varchar(50));
create table BOC_PassbookSerialNo (SerialKey integer primary key autoincrement, SerialNo varchar(20), DistKey integer,
    DivKey integer, LabRegNo varchar(20), UserName varchar(50), CreatedDate varchar(25));

-- The stored procedures that the program calls, run by the SQL Server stand-in with the command's
-- parameters.
create table DbProcedure (ProcName varchar(100) primary key, ProcText text);
insert into DbProcedure values ('DMP_WFC_Users',
'select LoginID,WFC_Code,WFC_Address from Um_Usermst where @QueryType=''L'' and LoginID=@LoginID and Password=@Password');
-- Query type I: a new serial, UK + division + district code + the district''s running number, kept
-- as the worker''s AppFormNo.
insert into DbProcedure values ('DMP_PassbookSerialNo',
'insert into BOC_PassbookSerialNo (SerialNo,DistKey,DivKey,LabRegNo,UserName,CreatedDate)
select ''UK''||printf(''%02d'',@DivKey)||Code||printf(''%06d'',(select count(*)+1 from BOC_PassbookSerialNo where DistKey=@DistKey)),
    DistrictKey,@DivKey,@LabRegNo,@UserName,getDate() from Gen_DistrictMst where DistrictKey=@DistKey and @Querytype=''I'';
update BOC_LabourRegMst_Grl set AppFormNo=(select max(SerialNo) from BOC_PassbookSerialNo where LabRegNo=@LabRegNo) where LabRegNo=@LabRegNo;
update BOC_LabourRegMst_Kmu set AppFormNo=(select max(SerialNo) from BOC_PassbookSerialNo where LabRegNo=@LabRegNo) where LabRegNo=@LabRegNo;
select max(SerialNo) SerialNo from BOC_PassbookSerialNo where LabRegNo=@LabRegNo');

-- Reference rows: the districts of Uttarakhand (division 1 Garhwal, 2 Kumaon), their units and
-- registration tables, and the schemes.
insert into Gen_DistrictMst values (1,'Almora','01',2),(2,'Bageshwar','02',2),(3,'Chamoli','03',1),(4,'Champawat','04',2),
    (5,'Dehradun','05',1),(6,'Haridwar','06',1),(7,'Nainital','07',2),(8,'Pauri Garhwal','08',1),(9,'Pithoragarh','09',2),
    (10,'Rudraprayag','10',1),(11,'Tehri Garhwal','11',1),(12,'Udham Singh Nagar','12',2),(13,'Uttarkashi','13',1);
insert into Gen_UnitMst select DistrictKey, DistrictName || ' WFC', DistrictKey from Gen_DistrictMst;
insert into BOC_TableDetails select DistrictKey, case DivisionKey when 1 then 'BOC_LabourRegMst_Grl' else 'BOC_LabourRegMst_Kmu' end
    from Gen_DistrictMst;
insert into Gen_SchemeMst values (1,'Pension'),(3,'Disability Pension'),(4,'Death Assistance'),(7,'Education Assistance'),
    (8,'Tool Kit Assistance'),(9,'Marriage Assistance'),(10,'Maternity Assistance'),(11,'Housing Assistance'),
    (12,'Family Pension'),(14,'Cycle Assistance'),(15,'Medical Assistance'),(16,'Sewing Machine Assistance'),
    (17,'Solar Lamp Assistance'),(18,'Funeral Assistance'),(19,'Skill Development Assistance');
