/*
 * Shows a modal login window that collects a user name and password and hands them to the caller
 * through a public struct field. On construction it reads the RememberMe setting from ecman.ini
 * and, when that reads as true, it fills in the stored user name and puts focus on the password
 * box. LoginDialog.Show opens the window modally and returns whatever was captured. If the window
 * closes without a successful login, both strings keep their default null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LibZaeem;

namespace ECManager
{
    /// <summary>
    /// Interaction logic for LoginBox.xaml
    /// </summary>
    public partial class LoginBox : Window
    {
        public struct Credentials
        {
            public string Username { get; set; }
            public string Password { get; set; }
        }
        public Credentials output;
        public LoginBox()
        {
            InitializeComponent();
            
            if (Z.toBool(Z.ini_value_read("ecman.ini", "LOGIN", "RememberMe")))
            {
                checkBox1.IsChecked = true;
                textBox1.Text = Z.ini_value_read("ecman.ini", "LOGIN", "UserName");
                textBox2.Focus();
            }
            else
                textBox1.Focus();
        }

        private void buttonLogin_Click(object sender, RoutedEventArgs e)
        {
            // Both fields must be non-empty before anything is stored. Otherwise a warning appears
            // and the window stays open.
            if (!String.IsNullOrEmpty(textBox1.Text) && !String.IsNullOrEmpty(textBox2.Password))
            {
                output.Username = textBox1.Text;
                output.Password = textBox2.Password;
                Close();
            }
            else
            {
                LibZaeem.Z.show_warning("Invalid user name or password.");
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                buttonLogin_Click(this, e);
        }

        private void checkBox1_Checked(object sender, RoutedEventArgs e)
        {
            // The check state is written to the ini file as text, so it can be read back by the
            // constructor the next time the window opens.
            Z.ini_value_write("ecman.ini", "LOGIN", "RememberMe" , checkBox1.IsChecked.ToString());
        }
    }
    
    public class LoginDialog
    {
        public static LoginBox.Credentials Show()
        {
            LoginBox loginDialog = new LoginBox();
            loginDialog.ShowDialog();
            return loginDialog.output;
        }
    }
}
