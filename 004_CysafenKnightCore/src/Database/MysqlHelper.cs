/*
 * Reads, saves and tests the MySQL connection settings kept by KnightConfig, and changes the
 * configured account's password. GetDBInfo and SetDBInfo copy fields between the stored
 * DbConfigInfo record and a MySqlDBInfo model, turning the port into text one way and back into a
 * number the other. IniDb reports failure by throwing, not by returning false. ResetPWD changes
 * the password on the server first and writes it to the configuration only when that succeeds.
 */
using System;
using MySql.Data.MySqlClient;
using Cysafen.Knight.Entity;
using Cysafen.Knight.Core.KnightConfig;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// MySQL连接配置（保存在Knight.cdb的MysqlConfig表）
    /// </summary>
    public class MysqlHelper
    {
        /// <summary>
        /// 读取MySQL连接配置
        /// </summary>
        public static MySqlDBInfo GetDBInfo
        {
            get
            {
                DbConfigInfo db = new KnightConfig.KnightConfig().GetDbConfigInfo(DatabaseType.MySQL);
                // A null here means no MySQL record is stored, so callers must check the result
                // before using it.
                if (db == null)
                {
                    return null;
                }
                MySqlDBInfo dbinfo = new MySqlDBInfo();
                dbinfo.Server = db.Server;
                // The stored number becomes text here, so 3306 comes back as "3306".
                dbinfo.Port = db.Port.ToString();
                dbinfo.UserName = db.User;
                dbinfo.Password = db.Pwd;
                return dbinfo;
            }
        }

        /// <summary>
        /// 保存MySQL连接配置，未填写的项保持原值
        /// </summary>
        public static void SetDBInfo(MySqlDBInfo model)
        {
            KnightConfig.KnightConfig config = new KnightConfig.KnightConfig();
            DbConfigInfo db = config.GetDbConfigInfo(DatabaseType.MySQL);
            // Only a null field keeps the stored value; an empty string overwrites it.
            if (model.Server != null) db.Server = model.Server;
            // A port that is not a number, such as "abc", throws here, before UpdateDb runs, so
            // nothing is saved.
            if (model.Port != null) db.Port = Convert.ToInt32(model.Port);
            if (model.UserName != null) db.User = model.UserName;
            if (model.Password != null) db.Pwd = model.Password;
            config.UpdateDb(db);
        }

        /// <summary>
        /// 按配置连接MySQL服务器，连接不上时抛出异常
        /// </summary>
        public static bool IniDb()
        {
            using (MySqlConnection conn = new MySqlConnection(new KnightConfig.KnightConfig().GetDBStr()))
            {
                conn.Open();
                // Running a query checks that the account can actually use the server, not only
                // log in.
                new MySqlCommand("SHOW DATABASES", conn).ExecuteReader().Close();
            }
            return true;
        }

        /// <summary>
        /// 修改配置账号在MySQL中的密码，并保存到配置
        /// </summary>
        public static bool ResetPWD(string Pwd)
        {
            KnightConfig.KnightConfig config = new KnightConfig.KnightConfig();
            DbConfigInfo db = config.GetDbConfigInfo(DatabaseType.MySQL);
            // When the server refuses the change, the configuration is left as it was.
            if (!MySql.instance.ModifyDBPassword(db.User, Pwd))
            {
                return false;
            }
            // A false here means the server already has the new password but the stored one was
            // not updated.
            return config.UpdateConfigDBUserName(DatabaseType.MySQL.ToString(), db.User, Pwd);
        }
    }
}
