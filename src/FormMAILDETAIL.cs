namespace L_Note
{
    public class FormMAILDETAIL : System.Windows.Forms.Form
    {
        public string strParam; public int intCompany; public int intNo;
    }
}
