/*
 * Five small nested classes of FormMain each pair a key with a display name, and a two-argument
 * constructor sets both, key first and name second. They share no state and do not refer to one
 * another; each instance holds only the two values it was built with. The key types differ: tag,
 * status and company numbers are Int64, while the branch number and user ID are strings, so a key
 * such as "01" keeps its leading zero.
 */
#region Using Directives
using System;
using System.CodeDom;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using S22.Imap;
using DataTable = System.Data.DataTable;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Task = System.Threading.Tasks.Task;
using static System.Windows.Forms.DataVisualization.Charting.Chart;
#endregion Using Directives

namespace L_Note
{
    /// <summary>
    /// メインメニュー
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// The constructor sets both values together, but the public setters let callers change
        /// either one afterwards.
        /// </summary>
        public class TagList
        {
            /// <summary>
            /// タグ連番
            /// </summary>
            public Int64 TagNo { get; set; }

            /// <summary>
            /// タグ名
            /// </summary>
            public String TagName { get; set; }

            /// <summary>
            /// Copies tagno and tagname as given; nothing checks for a null or empty name.
            /// </summary>
            public TagList(Int64 tagno, String tagname)
            {
                TagNo = tagno;
                TagName = tagname;
            }
        }

        public class StatusList
        {
            /// <summary>
            /// ステータス連番
            /// </summary>
            public Int64 StsNo { get; set; }

            /// <summary>
            /// ステータス名
            /// </summary>
            public String StsName { get; set; }

            /// <summary>
            /// Follows the same pattern as TagList, pairing an Int64 status number with its name.
            /// </summary>
            public StatusList(Int64 stsno, String stsname)
            {
                StsNo = stsno;
                StsName = stsname;
            }
        }

        public class CompanyList
        {
            /// <summary>
            /// 会社連番
            /// </summary>
            public Int64 CompanyNo { get; set; }

            /// <summary>
            /// 会社名
            /// </summary>
            public String CompanyName { get; set; }

            /// <summary>
            /// Stores both arguments as given, with no check for a null or duplicate company name.
            /// </summary>
            public CompanyList(Int64 companyno, String companyname)
            {
                CompanyNo = companyno;
                CompanyName = companyname;
            }
        }

        public class JishaList
        {
            /// <summary>
            /// 自社支店番号
            /// </summary>
            public String JBranchNo { get; set; }

            /// <summary>
            /// 自社支店名
            /// </summary>
            public String JBranchName { get; set; }

            /// <summary>
            /// Unlike the numbered classes, the branch number here is a String, so "01" and "1"
            /// remain distinct keys.
            /// </summary>
            public JishaList(String jbranchno, String jbranchname)
            {
                JBranchNo = jbranchno;
                JBranchName = jbranchname;
            }
        }

        public class UserList
        {
            /// <summary>
            /// ユーザーID
            /// </summary>
            public String UserID { get; set; }

            /// <summary>
            /// ユーザー名
            /// </summary>
            public String UserName { get; set; }

            /// <summary>
            /// Stores the user ID and name as given; the ID is text, so two IDs that differ only in
            /// letter case are different values.
            /// </summary>
            public UserList(String userid, String username)
            {
                UserID = userid;
                UserName = username;
            }
        }
    }
}
