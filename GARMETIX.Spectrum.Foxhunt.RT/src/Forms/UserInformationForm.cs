/*
 * A dialog that fills its text boxes from a UserInformation object and returns edited contact
 * details and an override pin through its public properties. The stored phone string is split
 * across three number boxes and an extension box. Clicking OK runs ValidateForm, which copies the
 * boxes into the properties and checks the required fields, the phone and email patterns, and that
 * both pin boxes match. Each failing check shows a red label beside its field. The dialog closes
 * with DialogResult.OK only when every check passes, and each field's TextChanged handler hides
 * that field's label again.
 */
namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;

    /// <summary>
    /// Dialog for entering a user's contact information and override pin.
    /// </summary>
    public class UserInformationForm : Form
    {
        // Constants for regular expression checking
        private const string emailRegex = @"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$";
        /// <summary>
        /// Matches exactly "(ddd) ddd-dddd", for example "(555) 123-4567", with nothing before or
        /// after; any extension is added only after this test passes.
        /// </summary>
        private const string phoneRegex = @"^\(\d{3}\) \d{3}-\d{4}$";

        #region User Interface elements

        private System.ComponentModel.IContainer components;
        private Label labelFirstName;
        private TextBox tbFirstName;
        private Label labelAsterisk1;
        private TextBox tbMiddleName;
        private Label labelMiddleName;
        private Label labelAsterisk2;
        private TextBox tbLastName;
        private Label labelLastName;
        private Label labelAsterisk4;
        private TextBox tbEmailAddress;
        private Label labelEmailAddress;
        private GARMETIX.Spectrum.UI.NumericTextBox tbPin;
        private Label labelPin;
        private TextBox tbPhoneNumber1;
        private Label labelPhoneNumberSymbols;
        private TextBox tbPhoneNumber2;
        private TextBox tbPhoneNumber3;
        private TextBox tbPhoneNumber4;
        private Label labelAsterisk3;
        private Label labelPhoneNumber;
        private Label labelGeneral;
        private Label labelPinDescription;
        private GARMETIX.Spectrum.UI.NFCButton buttonOK;
        private GARMETIX.Spectrum.UI.NFCButton buttonCancel;
        private GARMETIX.Spectrum.UI.NumericTextBox tbPinConfirm;
        private Label labelPinConfim;
        private Label labelFirstNameError;
        private Label labelLastNameError;
        private Label labelPhoneNumberError;
        private Label labelEmailAddressError;
        private Label labelPinError;

        #endregion

        // Checks for the format of the email address and phone number
        private Regex emailCheck = new Regex(emailRegex);
        /// <summary>
        /// Each form instance builds its own Regex objects from the two constants above.
        /// </summary>
        private Regex phoneCheck = new Regex(phoneRegex);

        /// <summary>
        /// Construct the user information form with a user
        /// </summary>
        /// <param name="user">object that stores user information</param>
        public UserInformationForm(UserInformation user)
        {
            // Setup the controls
            this.InitializeComponent();

            this.tbFirstName.Text = user.FirstName;
            this.tbMiddleName.Text = user.MiddleName;
            this.tbLastName.Text = user.LastName;
            this.tbEmailAddress.Text = user.EmailAddress;
            // The stored pin goes into both boxes, so an unchanged pin passes the equality check
            // on OK.
            this.tbPin.Text = this.tbPinConfirm.Text = user.SecurityPin;

            if (!string.IsNullOrEmpty(user.PhoneNumber))
            {
                // Splitting on brackets, space, hyphen and 'x' and dropping empty pieces turns
                // "(555) 123-4567 x89" into "555", "123", "4567", "89".
                var phoneNumber = user.PhoneNumber.Split(new[] { '(', ')', ' ', '-', 'x' }, StringSplitOptions.RemoveEmptyEntries);
                // With fewer than three pieces, all phone boxes stay empty; the extension box is
                // filled only when there are exactly four pieces, so a fifth piece drops the
                // extension.
                if (phoneNumber.Length >= 3)
                {
                    this.tbPhoneNumber1.Text = phoneNumber[0];
                    this.tbPhoneNumber2.Text = phoneNumber[1];
                    this.tbPhoneNumber3.Text = phoneNumber[2];
                }

                if (phoneNumber.Length == 4)
                {
                    this.tbPhoneNumber4.Text = phoneNumber[3];
                }
            }
        }

        #region Properties get and set
        /// <summary>
        /// These properties are set only by ValidateForm, so they stay null until OK has been
        /// clicked at least once.
        /// </summary>
        public string EmailAddress { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MiddleName { get; set; }

        public string PhoneNumber { get; set; }

        public string Pin { get; set; }

        #endregion

        #region Private Method

        /// <summary>
        /// Perform validation on form and save if OK
        /// </summary>
        private bool ValidateForm()
        {
            // A failed check clears this flag but does not stop later checks, so every error label
            // is shown at once.
            var isOK = true;
            // The properties are assigned before any check, so they hold the entered text even
            // when validation fails.
            this.FirstName = this.tbFirstName.Text;
            this.MiddleName = this.tbMiddleName.Text;
            this.LastName = this.tbLastName.Text;
            this.EmailAddress = this.tbEmailAddress.Text;
            // With all three boxes empty this gives "() -", which the required check below uses as
            // its test for a missing number.
            this.PhoneNumber = string.Format("({0}) {1}-{2}", this.tbPhoneNumber1.Text, this.tbPhoneNumber2.Text, this.tbPhoneNumber3.Text);
            this.Pin = this.tbPin.Text;

            if (this.FirstName == string.Empty)
            {
                // The user needs a first name.
                isOK = false;
                this.labelFirstNameError.Text = "Required";
                this.labelFirstNameError.Visible = true;
            }

            if (this.LastName == string.Empty)
            {
                // The user needs a last name.
                isOK = false;
                this.labelLastNameError.Text = "Required";
                this.labelLastNameError.Visible = true;
            }

            // Only all-empty boxes count as missing; partly filled boxes go to the pattern check,
            // so "(555) 12-" is reported as Invalid Number.
            if (this.PhoneNumber == "() -")
            {
                // Phone number is required.
                isOK = false;
                this.labelPhoneNumberError.Text = "Required";
                this.labelPhoneNumberError.Visible = true;
            }
            else
            {
                if (!this.phoneCheck.IsMatch(this.PhoneNumber))
                {
                    isOK = false;
                    this.labelPhoneNumberError.Text = "Invalid Number";
                    this.labelPhoneNumberError.Visible = true;
                }
                else
                {
                    // The extension is appended only after the base number matches, giving "(555)
                    // 123-4567 x89", a form the constructor's split reads back into four boxes.
                    if (this.tbPhoneNumber4.Text != string.Empty)
                    {
                        this.PhoneNumber = string.Format("{0} x{1}", this.PhoneNumber, this.tbPhoneNumber4.Text);
                    }
                }
            }

            if (this.EmailAddress == string.Empty)
            {
                // Email address is required.
                isOK = false;
                this.labelEmailAddressError.Text = "Required";
                this.labelEmailAddressError.Visible = true;
            }
            else
            {
                // The pattern takes either a local part without brackets, commas, semicolons,
                // colons, spaces, @ or quotes, using dots only between characters, or a quoted
                // string. After the @ it takes either a bracketed four-part dotted address or
                // domain labels that end in two or more letters.
                if (!this.emailCheck.IsMatch(this.EmailAddress))
                {
                    isOK = false;
                    this.labelEmailAddressError.Text = "Invalid Address";
                    this.labelEmailAddressError.Visible = true;
                }
            }

            // Only equality is tested, so a pin left empty in both boxes passes.
            if (this.Pin != this.tbPinConfirm.Text)
            {
                isOK = false;
                this.labelPinError.Text = "Pins Don't Match";
                this.labelPinError.Visible = true;
            }

            // This method never hides a label once it is shown; the TextChanged handlers do that.
            return isOK;
        }

        #region Component Designer generated code

        /// <summary>
        /// Construct the form.
        /// </summary>
        public UserInformationForm()
        {
            // With this constructor every box starts empty and no phone split takes place.
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose call, not during
            // finalization.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserInformationForm));
            this.labelFirstName = new Label();
            this.tbFirstName = new TextBox();
            this.labelAsterisk1 = new Label();
            this.tbMiddleName = new TextBox();
            this.labelMiddleName = new Label();
            this.labelAsterisk2 = new Label();
            this.tbLastName = new TextBox();
            this.labelLastName = new Label();
            this.labelAsterisk4 = new Label();
            this.tbEmailAddress = new TextBox();
            this.labelEmailAddress = new Label();
            this.tbPin = new GARMETIX.Spectrum.UI.NumericTextBox();
            this.labelPin = new Label();
            this.tbPhoneNumber1 = new TextBox();
            this.labelPhoneNumberSymbols = new Label();
            this.tbPhoneNumber2 = new TextBox();
            this.tbPhoneNumber3 = new TextBox();
            this.tbPhoneNumber4 = new TextBox();
            this.labelAsterisk3 = new Label();
            this.labelPhoneNumber = new Label();
            this.labelGeneral = new Label();
            this.labelPinDescription = new Label();
            this.buttonOK = new GARMETIX.Spectrum.UI.NFCButton();
            this.buttonCancel = new GARMETIX.Spectrum.UI.NFCButton();
            this.tbPinConfirm = new GARMETIX.Spectrum.UI.NumericTextBox();
            this.labelPinConfim = new Label();
            this.labelFirstNameError = new Label();
            this.labelLastNameError = new Label();
            this.labelPhoneNumberError = new Label();
            this.labelEmailAddressError = new Label();
            this.labelPinError = new Label();
            this.SuspendLayout();
            //
            // labelFirstName
            //
            this.labelFirstName.Location = new Point(25, 69);
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Size = new Size(103, 20);
            this.labelFirstName.TabIndex = 0;
            this.labelFirstName.Text = "First Name";
            this.labelFirstName.TextAlign = ContentAlignment.MiddleRight;
            //
            // tbFirstName
            //
            this.tbFirstName.Location = new Point(144, 69);
            this.tbFirstName.Name = "tbFirstName";
            this.tbFirstName.Size = new Size(175, 20);
            this.tbFirstName.TabIndex = 1;
            this.tbFirstName.Tag = "";
            this.tbFirstName.TextChanged += new EventHandler(this.tbFirstName_TextChanged);
            //
            // labelAsterisk1
            //
            this.labelAsterisk1.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelAsterisk1.ForeColor = Color.Red;
            this.labelAsterisk1.Location = new Point(125, 69);
            this.labelAsterisk1.Name = "labelAsterisk1";
            this.labelAsterisk1.Size = new Size(16, 20);
            this.labelAsterisk1.TabIndex = 2;
            this.labelAsterisk1.Text = "*";
            this.labelAsterisk1.TextAlign = ContentAlignment.MiddleRight;
            //
            // tbMiddleName
            //
            this.tbMiddleName.Location = new Point(144, 95);
            this.tbMiddleName.Name = "tbMiddleName";
            this.tbMiddleName.Size = new Size(175, 20);
            this.tbMiddleName.TabIndex = 2;
            //
            // labelMiddleName
            //
            this.labelMiddleName.Location = new Point(25, 95);
            this.labelMiddleName.Name = "labelMiddleName";
            this.labelMiddleName.Size = new Size(103, 20);
            this.labelMiddleName.TabIndex = 3;
            this.labelMiddleName.Text = "Middle Name";
            this.labelMiddleName.TextAlign = ContentAlignment.MiddleRight;
            //
            // labelAsterisk2
            //
            this.labelAsterisk2.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelAsterisk2.ForeColor = Color.Red;
            this.labelAsterisk2.Location = new Point(125, 121);
            this.labelAsterisk2.Name = "labelAsterisk2";
            this.labelAsterisk2.Size = new Size(16, 20);
            this.labelAsterisk2.TabIndex = 8;
            this.labelAsterisk2.Text = "*";
            this.labelAsterisk2.TextAlign = ContentAlignment.MiddleRight;
            //
            // tbLastName
            //
            this.tbLastName.Location = new Point(144, 121);
            this.tbLastName.Name = "tbLastName";
            this.tbLastName.Size = new Size(175, 20);
            this.tbLastName.TabIndex = 3;
            this.tbLastName.Tag = "";
            this.tbLastName.TextChanged += new EventHandler(this.tbLastName_TextChanged);
            //
            // labelLastName
            //
            this.labelLastName.Location = new Point(25, 121);
            this.labelLastName.Name = "labelLastName";
            this.labelLastName.Size = new Size(103, 20);
            this.labelLastName.TabIndex = 6;
            this.labelLastName.Text = "Last Name";
            this.labelLastName.TextAlign = ContentAlignment.MiddleRight;
            //
            // labelAsterisk4
            //
            this.labelAsterisk4.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelAsterisk4.ForeColor = Color.Red;
            this.labelAsterisk4.Location = new Point(125, 174);
            this.labelAsterisk4.Name = "labelAsterisk4";
            this.labelAsterisk4.Size = new Size(16, 20);
            this.labelAsterisk4.TabIndex = 11;
            this.labelAsterisk4.Text = "*";
            this.labelAsterisk4.TextAlign = ContentAlignment.MiddleRight;
            //
            // tbEmailAddress
            //
            this.tbEmailAddress.Location = new Point(144, 174);
            this.tbEmailAddress.Name = "tbEmailAddress";
            this.tbEmailAddress.Size = new Size(175, 20);
            this.tbEmailAddress.TabIndex = 8;
            this.tbEmailAddress.Tag = "";
            this.tbEmailAddress.TextChanged += new EventHandler(this.tbEmailAddress_TextChanged);
            //
            // labelEmailAddress
            //
            this.labelEmailAddress.Location = new Point(25, 174);
            this.labelEmailAddress.Name = "labelEmailAddress";
            this.labelEmailAddress.Size = new Size(103, 20);
            this.labelEmailAddress.TabIndex = 9;
            this.labelEmailAddress.Text = "E-mail Address";
            this.labelEmailAddress.TextAlign = ContentAlignment.MiddleRight;
            //
            // tbPin
            //
            this.tbPin.AllowSpace = false;
            this.tbPin.Location = new Point(144, 273);
            this.tbPin.MaxLength = 4;
            this.tbPin.Name = "tbPin";
            this.tbPin.PadLeft = 0;
            this.tbPin.Size = new Size(35, 20);
            this.tbPin.TabIndex = 9;
            this.tbPin.TextChanged += new EventHandler(this.tbPin_TextChanged);
            //
            // labelPin
            //
            this.labelPin.Location = new Point(22, 273);
            this.labelPin.Name = "labelPin";
            this.labelPin.Size = new Size(106, 20);
            this.labelPin.TabIndex = 12;
            this.labelPin.Text = "Override Pin";
            this.labelPin.TextAlign = ContentAlignment.MiddleRight;
            //
            // tbPhoneNumber1
            //
            this.tbPhoneNumber1.Location = new Point(151, 148);
            this.tbPhoneNumber1.MaxLength = 3;
            this.tbPhoneNumber1.Name = "tbPhoneNumber1";
            this.tbPhoneNumber1.Size = new Size(30, 20);
            this.tbPhoneNumber1.TabIndex = 4;
            this.tbPhoneNumber1.Tag = "";
            this.tbPhoneNumber1.TextAlign = HorizontalAlignment.Center;
            this.tbPhoneNumber1.TextChanged += new EventHandler(this.tbPhoneNumber_TextChanged);
            //
            // labelPhoneNumberSymbols
            //
            this.labelPhoneNumberSymbols.Location = new Point(142, 147);
            this.labelPhoneNumberSymbols.Name = "labelPhoneNumberSymbols";
            this.labelPhoneNumberSymbols.Size = new Size(177, 20);
            this.labelPhoneNumberSymbols.TabIndex = 15;
            this.labelPhoneNumberSymbols.Text = "(            )            -              ext";
            this.labelPhoneNumberSymbols.TextAlign = ContentAlignment.MiddleLeft;
            //
            // tbPhoneNumber2
            //
            this.tbPhoneNumber2.Location = new Point(190, 148);
            this.tbPhoneNumber2.MaxLength = 3;
            this.tbPhoneNumber2.Name = "tbPhoneNumber2";
            this.tbPhoneNumber2.Size = new Size(30, 20);
            this.tbPhoneNumber2.TabIndex = 5;
            this.tbPhoneNumber2.Tag = "";
            this.tbPhoneNumber2.TextAlign = HorizontalAlignment.Center;
            this.tbPhoneNumber2.TextChanged += new EventHandler(this.tbPhoneNumber_TextChanged);
            //
            // tbPhoneNumber3
            //
            this.tbPhoneNumber3.Location = new Point(229, 148);
            this.tbPhoneNumber3.MaxLength = 4;
            this.tbPhoneNumber3.Name = "tbPhoneNumber3";
            this.tbPhoneNumber3.Size = new Size(35, 20);
            this.tbPhoneNumber3.TabIndex = 6;
            this.tbPhoneNumber3.Tag = "";
            this.tbPhoneNumber3.TextAlign = HorizontalAlignment.Center;
            this.tbPhoneNumber3.TextChanged += new EventHandler(this.tbPhoneNumber_TextChanged);
            //
            // tbPhoneNumber4
            //
            this.tbPhoneNumber4.Location = new Point(284, 147);
            this.tbPhoneNumber4.MaxLength = 4;
            this.tbPhoneNumber4.Name = "tbPhoneNumber4";
            this.tbPhoneNumber4.Size = new Size(35, 20);
            this.tbPhoneNumber4.TabIndex = 7;
            this.tbPhoneNumber4.TextAlign = HorizontalAlignment.Center;
            //
            // labelAsterisk3
            //
            this.labelAsterisk3.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelAsterisk3.ForeColor = Color.Red;
            this.labelAsterisk3.Location = new Point(125, 148);
            this.labelAsterisk3.Name = "labelAsterisk3";
            this.labelAsterisk3.Size = new Size(16, 20);
            this.labelAsterisk3.TabIndex = 20;
            this.labelAsterisk3.Text = "*";
            this.labelAsterisk3.TextAlign = ContentAlignment.MiddleRight;
            //
            // labelPhoneNumber
            //
            this.labelPhoneNumber.Location = new Point(25, 148);
            this.labelPhoneNumber.Name = "labelPhoneNumber";
            this.labelPhoneNumber.Size = new Size(103, 20);
            this.labelPhoneNumber.TabIndex = 19;
            this.labelPhoneNumber.Text = "Phone Number";
            this.labelPhoneNumber.TextAlign = ContentAlignment.MiddleRight;
            //
            // labelGeneral
            //
            this.labelGeneral.Location = new Point(12, 10);
            this.labelGeneral.Name = "labelGeneral";
            this.labelGeneral.Size = new Size(449, 48);
            this.labelGeneral.TabIndex = 21;
            this.labelGeneral.Text = resources.GetString("labelGeneral.Text");
            //
            // labelPinDescription
            //
            this.labelPinDescription.Location = new Point(12, 212);
            this.labelPinDescription.Name = "labelPinDescription";
            this.labelPinDescription.Size = new Size(449, 58);
            this.labelPinDescription.TabIndex = 22;
            this.labelPinDescription.Text = resources.GetString("labelPinDescription.Text");
            //
            // buttonOK
            //
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.BackColor = Color.FromArgb(224, 224, 224);
            this.buttonOK.FlatAppearance.BorderColor = Color.Black;
            this.buttonOK.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.buttonOK.FlatStyle = FlatStyle.Flat;
            this.buttonOK.ForeColor = Color.Black;
            this.buttonOK.Location = new Point(382, 340);
            this.buttonOK.Margin = new Padding(0);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.BackColor = Color.FromArgb(224, 224, 224);
            this.buttonCancel.FlatAppearance.BorderColor = Color.Black;
            this.buttonCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.ForeColor = Color.Black;
            this.buttonCancel.Location = new Point(299, 340);
            this.buttonCancel.Margin = new Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // tbPinConfirm
            //
            this.tbPinConfirm.AllowSpace = false;
            this.tbPinConfirm.Location = new Point(144, 299);
            this.tbPinConfirm.MaxLength = 4;
            this.tbPinConfirm.Name = "tbPinConfirm";
            this.tbPinConfirm.PadLeft = 0;
            this.tbPinConfirm.Size = new Size(35, 20);
            this.tbPinConfirm.TabIndex = 10;
            this.tbPinConfirm.TextChanged += new EventHandler(this.tbPin_TextChanged);
            //
            // labelPinConfim
            //
            this.labelPinConfim.Location = new Point(22, 299);
            this.labelPinConfim.Name = "labelPinConfim";
            this.labelPinConfim.Size = new Size(106, 20);
            this.labelPinConfim.TabIndex = 25;
            this.labelPinConfim.Text = "Confirm Override Pin";
            this.labelPinConfim.TextAlign = ContentAlignment.MiddleRight;
            //
            // labelFirstNameError
            //
            this.labelFirstNameError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelFirstNameError.ForeColor = Color.Red;
            this.labelFirstNameError.Location = new Point(325, 69);
            this.labelFirstNameError.Name = "labelFirstNameError";
            this.labelFirstNameError.Size = new Size(118, 20);
            this.labelFirstNameError.TabIndex = 27;
            this.labelFirstNameError.Text = "Required";
            this.labelFirstNameError.TextAlign = ContentAlignment.MiddleLeft;
            this.labelFirstNameError.Visible = false;
            //
            // labelLastNameError
            //
            this.labelLastNameError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelLastNameError.ForeColor = Color.Red;
            this.labelLastNameError.Location = new Point(325, 121);
            this.labelLastNameError.Name = "labelLastNameError";
            this.labelLastNameError.Size = new Size(118, 20);
            this.labelLastNameError.TabIndex = 28;
            this.labelLastNameError.Text = "Required";
            this.labelLastNameError.TextAlign = ContentAlignment.MiddleLeft;
            this.labelLastNameError.Visible = false;
            //
            // labelPhoneNumberError
            //
            this.labelPhoneNumberError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelPhoneNumberError.ForeColor = Color.Red;
            this.labelPhoneNumberError.Location = new Point(325, 147);
            this.labelPhoneNumberError.Name = "labelPhoneNumberError";
            this.labelPhoneNumberError.Size = new Size(118, 20);
            this.labelPhoneNumberError.TabIndex = 29;
            this.labelPhoneNumberError.Text = "Required";
            this.labelPhoneNumberError.TextAlign = ContentAlignment.MiddleLeft;
            this.labelPhoneNumberError.Visible = false;
            //
            // labelEmailAddressError
            //
            this.labelEmailAddressError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelEmailAddressError.ForeColor = Color.Red;
            this.labelEmailAddressError.Location = new Point(325, 174);
            this.labelEmailAddressError.Name = "labelEmailAddressError";
            this.labelEmailAddressError.Size = new Size(118, 20);
            this.labelEmailAddressError.TabIndex = 30;
            this.labelEmailAddressError.Text = "Required";
            this.labelEmailAddressError.TextAlign = ContentAlignment.MiddleLeft;
            this.labelEmailAddressError.Visible = false;
            //
            // labelPinError
            //
            this.labelPinError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelPinError.ForeColor = Color.Red;
            this.labelPinError.Location = new Point(187, 285);
            this.labelPinError.Name = "labelPinError";
            this.labelPinError.Size = new Size(118, 20);
            this.labelPinError.TabIndex = 31;
            this.labelPinError.Text = "Pins Don't Match";
            this.labelPinError.TextAlign = ContentAlignment.MiddleLeft;
            this.labelPinError.Visible = false;
            //
            // UserInformationForm
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(466, 372);
            this.Controls.Add(this.labelPinError);
            this.Controls.Add(this.labelEmailAddressError);
            this.Controls.Add(this.labelPhoneNumberError);
            this.Controls.Add(this.labelLastNameError);
            this.Controls.Add(this.labelFirstNameError);
            this.Controls.Add(this.tbPinConfirm);
            this.Controls.Add(this.labelPinConfim);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelAsterisk3);
            this.Controls.Add(this.labelPhoneNumber);
            this.Controls.Add(this.tbPhoneNumber4);
            this.Controls.Add(this.tbPhoneNumber3);
            this.Controls.Add(this.tbPhoneNumber2);
            this.Controls.Add(this.tbPhoneNumber1);
            this.Controls.Add(this.labelPhoneNumberSymbols);
            this.Controls.Add(this.tbPin);
            this.Controls.Add(this.labelPin);
            this.Controls.Add(this.labelAsterisk4);
            this.Controls.Add(this.tbEmailAddress);
            this.Controls.Add(this.labelEmailAddress);
            this.Controls.Add(this.labelAsterisk2);
            this.Controls.Add(this.tbLastName);
            this.Controls.Add(this.labelLastName);
            this.Controls.Add(this.tbMiddleName);
            this.Controls.Add(this.labelMiddleName);
            this.Controls.Add(this.labelAsterisk1);
            this.Controls.Add(this.tbFirstName);
            this.Controls.Add(this.labelFirstName);
            this.Controls.Add(this.labelGeneral);
            this.Controls.Add(this.labelPinDescription);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserInformationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "User Information";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Control Event Methods

        /// <summary>
        /// Callback to validate and save form contents
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open with its error labels visible, so the user can
            // correct the fields and press OK again.
            if (this.ValidateForm())
            {
                // This DialogResult is what ShowDialog returns, and callers should read the
                // properties only after OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Callback to undo changes and exit the form
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel does not reset the properties, so they keep the values copied in by any
            // earlier failed OK click.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Hide the error that the email address is invalid.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void tbEmailAddress_TextChanged(object sender, EventArgs e)
        {
            // The label stays hidden while the user edits and is shown again only by the next
            // failed validation.
            this.labelEmailAddressError.Visible = false;
        }

        /// <summary>
        /// Hide the error that the first name is needed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void tbFirstName_TextChanged(object sender, EventArgs e)
        {
            this.labelFirstNameError.Visible = false;
        }

        /// <summary>
        /// Hide the error that the last name is needed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void tbLastName_TextChanged(object sender, EventArgs e)
        {
            this.labelLastNameError.Visible = false;
        }

        /// <summary>
        /// Hide the error that the phone number is needed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void tbPhoneNumber_TextChanged(object sender, EventArgs e)
        {
            // This handler is shared by the three main phone boxes; the extension box has no
            // handler, so editing the extension alone leaves the label showing.
            this.labelPhoneNumberError.Visible = false;
        }

        /// <summary>
        /// Hide the error because either of the pins changed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments</param>
        private void tbPin_TextChanged(object sender, EventArgs e)
        {
            // Both the pin and confirmation boxes use this handler, so editing either one hides
            // the mismatch label.
            this.labelPinError.Visible = false;
        }

        #endregion

        #endregion
    }
}
