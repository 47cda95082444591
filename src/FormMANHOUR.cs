namespace L_Note
{
    public class FormMANHOUR : System.Windows.Forms.Form
    {
        public string strParam; public string userID; public int intCompany; public int intNo; public string strIssu_resv_date; public int intStatus; public int intStartTime; public int intEndTime;
    }
}
