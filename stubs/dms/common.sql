-- Stand-in for the DMS databases: helpers shared by every DMS database on the MariaDB stand-in.
CREATE DATABASE IF NOT EXISTS dalnemex;
-- COUNT(*) as INTEGER, for the DmsProxy rewrite (the readers call GetInt32 on it).
CREATE OR REPLACE FUNCTION dalnemex.int32(v BIGINT) RETURNS INT DETERMINISTIC RETURN v;
-- A date days_ago days before today in the C/A/R/E form 1yyMMdd (1240315 = 2024-03-15).
CREATE OR REPLACE FUNCTION dalnemex.caredate(days_ago INT) RETURNS INT DETERMINISTIC
  RETURN 1000000 + CAST(DATE_FORMAT(CURDATE() - INTERVAL days_ago DAY, '%y%m%d') AS INT);
