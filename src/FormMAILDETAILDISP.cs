namespace L_Note
{
    public class FormMAILDETAILDISP : System.Windows.Forms.Form
    {
        public string strParam; public int intLogin_Level1; public int intCompany; public int intNo; public string strIssu_resv_date;
    }
}
