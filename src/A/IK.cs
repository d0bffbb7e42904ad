using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

namespace A
{
    /// <summary>
    /// Interaction logic for IK.xaml
    /// </summary>
    internal sealed partial class IK : Window
    {
        internal string loginStatus;
        internal string LoginStatus { get { return loginStatus; } }
        string storedEmail;
        string storedPassword;
        PlayerWindow viewModel;

        private const char zero0 = '0', one1 = '1', two2 = '2', three3 = '3', four4 = '4', five5 = '5',
            six6 = '6', seven7 = '7', eight8 = '8', nine9 = '9';

        char[] characters = "PLACEHOLDER_KEY0".ToCharArray();
        string SucessFull = "Successfull";
        string ServerPrefix = "Server039=";
        string GB = "0", HB = "0", IB = "0", JB = "0", KB = "0", LB = "0", MB = "0",
            NB = "0", OB = "0", PB = "0", QB = "0", RB = "0", SB = "0", TB = "0", UB = string.Empty;
        internal IK()
        {
            viewModel = MViewModel.GetInstanceOfMViewmodel(Application.Current.MainWindow) as PlayerWindow;
            InitializeComponent();
            
            switch (viewModel.CurrentLanguage.Language)
        {
                case "en-US":
                    label1.Content = XJ.SP;
                    btnCancel.Content = XJ.CG;
                    btnOk.Content = XJ.AL;
                    label2.Content = XJ.WP;
                    this.label2_Copy.Content = XJ.YP;
                    break;
                case "vi-VN":
                    label1.Content = XJ.TP;
                    btnCancel.Content = XJ.DG;
                    btnOk.Content = XJ.BL;
                    label2.Content = XJ.WP;
                    this.label2_Copy.Content = XJ.ZP;
                    break;

                case "de-DE":
                    
                    label1.Content = XJ.UP;
                    btnCancel.Content = XJ.EG;
                    btnOk.Content = XJ.CL;
                    label2.Content = XJ.XP;
                    this.label2_Copy.Content = XJ.AQ;
                    break;
                case "fr-FR":
                    label1.Content = XJ.VP;
                    btnCancel.Content = XJ.FG;
                    btnOk.Content = XJ.DL;
                    label2.Content = XJ.XP;
                    this.label2_Copy.Content = XJ.BQ;
                    break;
            }
            
            
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;

            loginStatus = "Not logged in";

            Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {

            if (txtEmail.Text.Length == 0)
            {
                txtEmail.Focus();

            }
            else if (!Regex.IsMatch(txtEmail.Text, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase))
            {
                txtEmail.Select(0, txtEmail.Text.Length);
                txtEmail.Focus();
                
            }
            else
            {

                string postedIP = GetLocalIPAddress();
                string publicIP = GetPublicIP();
                try
                {

                    string comURL = HashPassword(txtPassword.Password);

                    SqlConnection Connection1 = new SqlConnection("Server=" + MelveDex.Properties.Settings.Default.LoginServer + ";Database=PLACEHOLDER_DATABASE;uid=PLACEHOLDER_USER;password=PLACEHOLDER_PASSWORD");
                    Connection1.Open();
                    SqlCommand Command = new SqlCommand("UserLogin", Connection1);
                    Command.CommandType = System.Data.CommandType.StoredProcedure;

                    Command.Parameters.AddWithValue("@email", txtEmail.Text);
                    Command.Parameters.AddWithValue("@password", comURL);
                    SqlDataReader myreader = Command.ExecuteReader();
                    try
                    {
                     
                        myreader.Read();
                        storedEmail = myreader.GetString(0);
                        storedPassword = myreader.GetString(1);
                        myreader.Close();
                        Command.Dispose();
                        Connection1.Dispose();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Please check your connection");
                    }
                    string computerName = RemoveDuplicates(viewModel.MacAddress);

                    

                    if (storedEmail != null && storedPassword != null)
                    {
                        string Connection_String1 = "Server=" + MelveDex.Properties.Settings.Default.LoginServer + ";Database=PLACEHOLDER_DATABASE;uid=" + storedEmail + ";password=" + storedPassword;

                        Connection1 = new SqlConnection(Connection_String1);
                        Connection1.Open();
                        Command = new SqlCommand("LogUserEntrance", Connection1);
                        Command.CommandType = System.Data.CommandType.StoredProcedure;
						// pass parameters here

                        Command.Parameters.AddWithValue("@Mac", viewModel.MacAddress);
                        Command.Parameters.AddWithValue("@email", txtEmail.Text);
                        Command.Parameters.AddWithValue("@password", comURL);
                        Command.Parameters.AddWithValue("@LoginIP", postedIP);
                        Command.Parameters.AddWithValue("@computerName", computerName);

                        SqlDataReader reader = Command.ExecuteReader();
                        DateTime expireDate = DateTime.Now.AddYears(100);
                   
                        string KeyData = string.Empty;

                        try
                        {
                            reader.Read();

                            KeyData = reader.GetString(0);
                            storedEmail = reader.GetString(1);
                            storedPassword = reader.GetString(2);
                            
                            reader.Close();

                            Command.Dispose();
                            Connection1.Dispose();

                            
                            viewModel.CurrentLanguage.EmailAdress = txtEmail.Text;
                            viewModel.CurrentLanguage.Password = comURL;
                            viewModel.CurrentLanguage.Key = ConvertKey(KeyData);
                        

                        }
                        catch (Exception ex)
                        {
                            viewModel.CurrentLanguage.EmailAdress = txtEmail.Text;
                            viewModel.CurrentLanguage.Password = comURL;
                            MessageBox.Show(ex.ToString());
                        }


                        Connection1.Close();
                        expireDate = viewModel.GetExpireDate(viewModel.CurrentLanguage.Key, viewModel.MacAddress);

                        if (expireDate <= DateTime.Now && storedEmail == txtEmail.Text && storedPassword == comURL)
                        {
                            viewModel.CurrentLanguage.SaveConfig(viewModel.SettingsFile);
                            viewModel.CurrentLanguage.IsVIP = 0;
                            viewModel.LoginData[0] = comURL;
                            loginStatus = "Logged In";
                            DialogResult = true;
                        }
                        else if (expireDate.ToShortDateString() == DateTime.Now.AddYears(100).ToShortDateString() && storedEmail == txtEmail.Text && storedPassword == comURL)
                        {
                            loginStatus = "You are VIP member";
                            DialogResult = true;
                        }
                        else if (expireDate.ToShortDateString() == DateTime.Now.AddYears(1).ToShortDateString() && storedEmail == txtEmail.Text && storedPassword == comURL)
                        {
                            loginStatus = "You are VIP member";
                            DialogResult = true;
                        }
                        else if (storedEmail != txtEmail.Text && storedPassword != comURL)
                        {
                            loginStatus = "You are VIP member";
                            DialogResult = true;
                        }
                        else if (storedEmail == txtEmail.Text && storedPassword == comURL)
                        {
                            viewModel.CurrentLanguage.EmailAdress = txtEmail.Text;
                            viewModel.CurrentLanguage.Password = comURL;
                            viewModel.CurrentLanguage.Key = string.Empty;
                            viewModel.CurrentLanguage.IsVIP = 0;
                            loginStatus = "عضویت ویژه شما پایان پذیرفته است";
                            DialogResult = true;
                        }
                    }
                    
                    Close();

                }
                catch (Exception)
                {

                }


            }

        }

        private string GetPublicIP()
        {
            System.Net.WebClient client = new System.Net.WebClient();

            string url = MelveDex.Properties.Settings.Default.PublicIPService;
            string Data = string.Empty;
            try
            {
                Data = client.DownloadString(url);
                

            }
            catch (Exception)
            {
                Data = "127.0.0.1";
            }



            return Data;
        }

        private string GetLocalIPAddress()
        {
            System.Net.IPHostEntry host;
            string localIP = "0.0.0.0";
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                }
            }
            return localIP;
        }

        private string HashPassword(string input)
        {


            if (string.IsNullOrWhiteSpace(input))
                return string.Empty;

            // translate the string into an array of bytes
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            // create the md5 hash
            byte[] hashBytes = md5.ComputeHash(bytes);


            // return the finished string as a base 64 string.
            return Convert.ToBase64String(hashBytes);
        }






        private string ConvertKey(string KeyData)
        {

            return EncryptString(KeyData + "PLACEHOLDER_KEY_SALT" + viewModel.CurrentLanguage.Password, viewModel.CurrentLanguage.Password);
        }

        private string RemoveDuplicates(string message)
        {
            message = message + "-";

            string result = string.Empty;

            for (int i = 0; i < message.Length; i++)
            {
                if (!result.Contains(message[i]))
                    result += message[i];
            }

            return result;
        }









        private byte[] GetBytes(String s)
        {
            return System.Text.Encoding.UTF8.GetBytes(s);
        }

        private string ReverseString(string filename)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = filename.Length - 1; i >= 0; i = i - 1)
            {
                sb.Append(filename[i]);
            }
            return sb.ToString();
        }


        private string EncryptString(string Message, string Passphrase)
        {
            using (var aes = Aes.Create())
            {
                var pdb = new PasswordDeriveBytes(GetBytes(Passphrase), GetBytes(ReverseString(Passphrase)));
                using (var encryptor = aes.CreateEncryptor(pdb.GetBytes(16), pdb.GetBytes(16)))
                using (var stream = new System.IO.MemoryStream())
                {
                    using (var cs = new System.Security.Cryptography.CryptoStream(stream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cs.Write(GetBytes(Message), 0, Message.Length);
                        cs.Flush();
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }



    }
}
