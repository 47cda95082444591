namespace L_Note
{
    public class Form_license : System.Windows.Forms.Form
    {
        
    }
}
