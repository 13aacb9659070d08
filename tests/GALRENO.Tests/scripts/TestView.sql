CREATE VIEW V_LICENCE AS
this line is dropped, as every line holding rem is
SELECT SUBSYS FROM SCMLICENCE;
/
