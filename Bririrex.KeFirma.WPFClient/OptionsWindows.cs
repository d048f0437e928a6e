/*
 * Settings window that shows license details and a challenge code, and lets the user edit the
 * username, password, tablet code and server URL held in a KeFirmaOptions object. OK trims the
 * edited values, writes them into that object, saves it and closes. Copy puts the challenge code
 * on the clipboard. Verify runs a client-registration dialog with the values currently typed.
 */
using Bririrex.KeFirma.Core.Security;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Bririrex.KeFirma.WPFClient
{
    /// <summary>
    /// Interaction logic for OptionsWindows.xaml
    /// </summary>
    public partial class OptionsWindows : Window
    {
        KeFirmaOptions _keFirmaOptions;
        public OptionsWindows(KeFirmaOptions keFirmaOptions)
        {
            _keFirmaOptions = keFirmaOptions;
            // InitializeComponent has to run first, because the named controls filled below do not
            // exist until the XAML is loaded.
            InitializeComponent();
            LabelLicenseInfo.Content = _keFirmaOptions.GetLicenseInfo();
            LabelLicenseInfo.Foreground = _keFirmaOptions.GetLicenseLabelColor();
            ChallengeTextBox.Text = _keFirmaOptions.GetChallengeCode();
            txtUsername.Text=_keFirmaOptions.username;
            pbxPassword.Password = keFirmaOptions.password;
            txtCodice.Text=_keFirmaOptions.codiceTablet;
            txtURL.Text=_keFirmaOptions.URL;
            // If the assembly has no version, the null-conditional yields null and the label shows
            // only the prefix.
            LabelInfo.Content = string.Concat("KeFirma Client ver. ", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString()) ;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {            
            // This handler is the only shown code that writes the fields back and calls
            // SaveOptions.
            _keFirmaOptions.username=txtUsername.Text.Trim();
            _keFirmaOptions.password=pbxPassword.Password.Trim();
            _keFirmaOptions.codiceTablet=txtCodice.Text.Trim();
            _keFirmaOptions.URL=txtURL.Text.Trim();
            _keFirmaOptions.SaveOptions();
            this.Close();
        }

        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty challenge box skips both the clipboard copy and the message.
            if (!"".Equals(ChallengeTextBox.Text))
            {                
                Clipboard.SetText(ChallengeTextBox.Text);
                MessageBox.Show("Challenge code copiato negli appunti.", System.Windows.Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void butVerifica_Click(object sender, RoutedEventArgs e)
        {
            DocumentWebConnector docServer = new DocumentWebConnector();
            docServer.Action = DocumentWebConnector.DocumentWebConnectorAction.ClientRegistration;
            // Verification uses the values currently typed in the fields, not the saved options,
            // so a server address can be tested before pressing OK. They are trimmed as OK trims
            // them.
            docServer.URL = txtURL.Text.Trim();
            docServer.Username = txtUsername.Text.Trim();
            docServer.Password = pbxPassword.Password.Trim();
            docServer.CodiceTablet = txtCodice.Text.Trim();
            // ShowDialog blocks until the connector window closes, so RegistrationResult is read
            // only after registration has finished.
            docServer.ShowDialog();

            // Zero or any positive result counts as success. A negative result, such as -1, shows
            // "Errore.".
            if (docServer.RegistrationResult >= 0)
            {
                lblVerifica.Content = "OK";
            } else
            {
                lblVerifica.Content = "Errore.";
            }

        }
    }
}
