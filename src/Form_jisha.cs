namespace L_Note
{
    public class Form_jisha : System.Windows.Forms.Form
    {
        
    }
}
