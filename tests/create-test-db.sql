CREATE DATABASE IF NOT EXISTS welvaren_test;
CREATE USER IF NOT EXISTS 'welvaren'@'localhost' IDENTIFIED BY 'welvaren';
CREATE USER IF NOT EXISTS 'welvaren'@'127.0.0.1' IDENTIFIED BY 'welvaren';
GRANT ALL ON welvaren_test.* TO 'welvaren'@'localhost';
GRANT ALL ON welvaren_test.* TO 'welvaren'@'127.0.0.1';
