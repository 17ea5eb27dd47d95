#!/usr/bin/env bash
# Starts Debian's MariaDB as the MySQL server Knight's code connects to (root, password 1, 127.0.0.1:3306,
# the seed row of Knight.cdb). MySql.Data 8.0 needs the two old_mode switches against MariaDB 10.10+.
set -e
printf '[mariadbd]\nold_mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS\n' > /etc/mysql/mariadb.conf.d/99-knight.cnf
service mariadb start
mariadb -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('1')"
