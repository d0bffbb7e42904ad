/*
 * Edits the lyric display settings (text, paint, border and shadow colors for male, female and
 * duet lines, plus font, sizes, border thickness and line alignment). The constructor copies the
 * current values from main.yp into private fields. Window_Loaded fills the combo boxes and
 * preselects the entries that match those values. Each SelectionChanged handler then rewrites only
 * its own field. Nothing reaches main.yp until SaveChanges runs from OK or Apply, so Cancel
 * discards only the edits made since the last Apply.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using ColorUtility = A.FontSettings;

namespace A
{
    /// <summary>
    /// Interaction logic for SingerSetupWindow.xaml
    /// </summary>
    internal sealed partial class SingerSetupWindow : System.Windows.Window
    {
        /// <summary>
        /// Not read or written by any code in this window; it starts as an empty string.
        /// </summary>
        internal string TheNewSinger = string.Empty;
        Boolean DoneSingerSetup;
        /// <summary>
        /// The owning main window, resolved once in the constructor; every load and save goes
        /// through its yp and yo members.
        /// </summary>
        PlayerWindow main;

        Color MC;	// Male Text Color
        Color FC;	// Female Text Color
        Color DC;	// Duet Text Color
        Color PM;	// Paint Text Color Male
        Color PF;	// Paint Female
        Color PD;	// Paint Duet
        /// <summary>
        /// Kept as brushes rather than colors because main.yp stores the border colors as
        /// SolidColorBrush; Window_Loaded compares their Color property against the color list.
        /// </summary>
        SolidColorBrush TextBorderM;
        SolidColorBrush TextBorderF;
        SolidColorBrush TextBorderD;
        FontFamily FT;
        FontStyle FS;
        FontWeight FW;
        /// <summary>
        /// Each size field holds one of the even values 18 to 64 offered in the size combo boxes,
        /// or whatever main.yp held if the user never changes that box.
        /// </summary>
        int TF;  //FontSize
        int DTF; //DisplayFontSize
        double BT; //BorderThickness
        Color SM, SF, SD;	// Shadow Color Male, Female, Duet
        /// <summary>
        /// Alignment strings such as "Justify", "Left" or "Right", taken from the selected item's
        /// text.
        /// </summary>
        string FA, SA;	// First and Second Line Alignment

        public SingerSetupWindow()
        {
            this.InitializeComponent();

            // Assumes the application's main window is a PlayerWindow; any other main window makes
            // this cast throw.
            main = (PlayerWindow)System.Windows.Application.Current.MainWindow;

            // set default values with current colors.
            MC = main.yp.MColor;
            FC = main.yp.FColor;
            DC = main.yp.DColor;
            PM = main.yp.PColorM;
            PF = main.yp.PColorF;
            PD = main.yp.PColorD;
            TextBorderM = main.yp.TextBorderColorM;
            TextBorderF = main.yp.TextBorderColorF;
            TextBorderD = main.yp.TextBorderColorD;
            // The font family comes from main.FONTSTYLE rather than main.yp, and SaveChanges
            // writes it back to both.
            FT = main.FONTSTYLE;
            TF = main.yp.XMLFontSize;
            DTF = main.yp.DisplayFontSize;
            FS = main.yp.fontstyle;
            FW = main.yp.fontweight;
            BT = main.yp.BorderThickness;
            SM = main.yp.XMLShadowColorM;
            SF = main.yp.XMLShadowColorF;
            SD = main.yp.XMLShadowColorD;
            FA = main.yp.FirstTextAllign;
            SA = main.yp.SecondTextAllign;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {

            // Writes before closing so the caller of ShowDialog sees the new settings as soon as
            // it gets true.
            SaveChanges(); 
            DialogResult = true;
            Close();
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            // Unlike OK, the window stays open, so later edits can still be applied again or
            // dropped with Cancel.
            SaveChanges();			
		}

        private void SaveChanges()
        {
            // Copies every field back, whether or not its control was touched, and then persists
            // them all in one SaveConfig call.
            main.yp.MColor = MC;
            main.yp.FColor = FC;
            main.yp.DColor = DC;
            main.yp.PColorM = PM;
            main.yp.PColorF = PF;
            main.yp.PColorD = PD;
            main.FONTSTYLE = FT;
            main.yp.TextBorderColorM = TextBorderM;
            main.yp.TextBorderColorF = TextBorderF;
            main.yp.TextBorderColorD = TextBorderD;
            main.yp.XMLFontSize = TF;
            main.yp.DisplayFontSize = DTF;

            // The family is also stored by its Source name, which is the string Window_Loaded
            // matches when choosing the preselected font.
            main.yp.Font = FT.Source;

            main.yp.fontstyle = FS;
            main.yp.fontweight = FW;
            main.yp.BorderThickness = BT;
            main.yp.XMLShadowColorM = SM;
            main.yp.XMLShadowColorF = SF;
            main.yp.XMLShadowColorD = SD;
            main.yp.FirstTextAllign = FA;
            main.yp.SecondTextAllign = SA;
            // The chained assignment sets DisplayFontSize a second time and pushes the same size
            // onto main.CurrentSinger. This makes the display size visible straight away as well
            // as being saved.
            main.CurrentSinger.FontSize = main.yp.DisplayFontSize = DTF;
            
            // Runs only after every setting above is assigned, so the saved configuration never
            // mixes old and new values.
            main.yp.SaveConfig(main.yo);
            
            DoneSingerSetup = true;
        }
        
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Fields edited since the last Apply are simply dropped, because nothing is copied
            // back to main.yp on this path.
            DialogResult = false;
            Close();
        }

        private void MaleTextColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Expects a selected ComboBoxItem whose Content is a key of main.color_list;
            // ColorUtility.String2Color turns that name back into a Color.
            ComboBoxItem cbi = (ComboBoxItem)MaleTextColor.SelectedItem;
            MC = ColorUtility.String2Color(cbi.Content.ToString());
        }

        private void FemaleTextColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)FemaleTextColor.SelectedItem;
            FC = ColorUtility.String2Color(cbi.Content.ToString());
        }

        private void DuetTextColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)DuetTextColor.SelectedItem;
            DC = ColorUtility.String2Color(cbi.Content.ToString());
        }

        private void PaintTextColorM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)PaintTextColorM.SelectedItem;
            PM = ColorUtility.String2Color(cbi.Content.ToString());
        }
        private void PaintTextColorF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)PaintTextColorF.SelectedItem;
            PF = ColorUtility.String2Color(cbi.Content.ToString());
        }
        private void PaintTextColorD_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)PaintTextColorD.SelectedItem;
            PD = ColorUtility.String2Color(cbi.Content.ToString());
        }

        private void BorderColorM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)BorderColorM.SelectedItem;
            // Builds a new brush instead of changing the one held in main.yp, so the shared brush
            // stays unchanged until SaveChanges replaces it.
            TextBorderM = new SolidColorBrush(ColorUtility
                .String2Color(cbi.Content.ToString()));
        }

        private void BorderColorF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)BorderColorF.SelectedItem;
            TextBorderF = new SolidColorBrush(ColorUtility
                .String2Color(cbi.Content.ToString()));
        }

        private void BorderColorD_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)BorderColorD.SelectedItem;
            TextBorderD = new SolidColorBrush(ColorUtility
                .String2Color(cbi.Content.ToString()));
        }

        private void BorderColorThickness_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)BorderColorThickness.SelectedItem;
            // InvariantCulture makes an entry such as "1.5" parse as 1.5 even when the system
            // locale uses a comma as the decimal separator.
            BT = System.Double.Parse(cbi.Content.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        private void ShadowColorM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)ShadowColorM.SelectedItem;
            SM = ColorUtility.String2Color(cbi.Content.ToString());
        }
        
        private void ShadowColorF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)ShadowColorF.SelectedItem;
            SF = ColorUtility.String2Color(cbi.Content.ToString());
        }

        private void ShadowColorD_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)ShadowColorD.SelectedItem;
            SD = ColorUtility.String2Color(cbi.Content.ToString());
        }
    
        //OTHERS
        private void FontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)FontFamily.SelectedItem;
            // Finds the installed family whose Source equals the chosen text. If none matches, FT
            // keeps its previous value; if several match, the last one wins.
            foreach (FontFamily ff in System.Windows.Media.Fonts.SystemFontFamilies)
            {
                if (ff.Source != null)
                    if (ff.Source.Equals(cbi.Content.ToString()))
                        FT = ff;
            }
        }

        private void FontWeights_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {   
            ComboBoxItem cbi = (ComboBoxItem)FontWeights.SelectedItem;
            FW =  ColorUtility.String2FontWeight(cbi.Content.ToString());
        }

        private void FontStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbi = (ComboBoxItem)this.FontStyle.SelectedItem;
            FS =  ColorUtility.String2FontStyle(cbi.Content.ToString());
        }

        private void LyricFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbi = (ComboBoxItem)this.LyricFontSize.SelectedItem;
            // Content holds the boxed int added in Window_Loaded, so Convert.ToInt32 returns the
            // number directly; for example, choosing 36 sets TF to 36.
            TF = Convert.ToInt32(cbi.Content);		
        }

        private void DisplayFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbi = (ComboBoxItem)this.DisplayFontSize.SelectedItem;
            DTF =  Convert.ToInt32(cbi.Content);			
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets label texts from XJ members for the four listed language codes. Only "en-US"
            // also sets labelSecondLineAllign, and any other code leaves the texts defined in the
            // XAML.
            switch (main.yp.Language)
            {
                case "en-US":
                    NoteLabel.Text = XJ.KQ;	
                    labelMaleAllign.Text = XJ.OQ;	
                    labelFemaleAllign.Text = XJ.WH;
                    labelSecondLineAllign.Text = XJ.SQ;
                    break;
                case "vi-VN":
                    NoteLabel.Text = XJ.LQ;	
                    labelMaleAllign.Text = XJ.PQ;	
                    labelFemaleAllign.Text = XJ.XH;
                    break;
                case "de-DE":
                    NoteLabel.Text = XJ.MQ;
                    labelMaleAllign.Text = XJ.QQ;	
                    labelFemaleAllign.Text = XJ.YH;
                    break;
                case "fr-FR":
                    NoteLabel.Text = XJ.NQ;
                    labelMaleAllign.Text = XJ.RQ;
                    labelFemaleAllign.Text = XJ.ZH;
                    break;
            }

            // For each named color, adds one item to every color combo box and selects the item
            // whose value equals the stored color. Setting SelectedItem raises that box's
            // SelectionChanged handler, which derives the field again from the name. If no entry
            // matches, nothing is selected and the field keeps its constructor value.
            foreach (var pair in main.color_list)
            {
                ComboBoxItem mc = new ComboBoxItem();
                mc.Content = pair.Key;
                MaleTextColor.Items.Add(mc);
                if (pair.Value == main.yp.MColor)
                    MaleTextColor.SelectedItem = mc;

                ComboBoxItem fc = new ComboBoxItem();
                fc.Content = pair.Key;
                FemaleTextColor.Items.Add(fc);
                if (pair.Value == main.yp.FColor)
                    FemaleTextColor.SelectedItem = fc;
                
                ComboBoxItem dc = new ComboBoxItem();
                dc.Content = pair.Key;
                DuetTextColor.Items.Add(dc);
                if (pair.Value == main.yp.DColor)
                    DuetTextColor.SelectedItem = dc;
                
                ComboBoxItem ptcm = new ComboBoxItem();
                ptcm.Content = pair.Key;
                PaintTextColorM.Items.Add(ptcm);
                if (pair.Value == main.yp.PColorM)
                    PaintTextColorM.SelectedItem = ptcm;

                ComboBoxItem ptcf = new ComboBoxItem();
                ptcf.Content = pair.Key;
                PaintTextColorF.Items.Add(ptcf);
                if (pair.Value == main.yp.PColorF)
                    PaintTextColorF.SelectedItem = ptcf;

                ComboBoxItem ptcd = new ComboBoxItem();
                ptcd.Content = pair.Key;
                PaintTextColorD.Items.Add(ptcd);
                if (pair.Value == main.yp.PColorD)
                    PaintTextColorD.SelectedItem = ptcd;

                ComboBoxItem bcm = new ComboBoxItem();
                bcm.Content = pair.Key;
                BorderColorM.Items.Add(bcm);
                // Border colors are stored as brushes, so their Color is compared instead of the
                // brush itself.
                if (pair.Value == main.yp.TextBorderColorM.Color)
                    BorderColorM.SelectedItem = bcm;

                ComboBoxItem bcf = new ComboBoxItem();
                bcf.Content = pair.Key;
                BorderColorF.Items.Add(bcf);
                if (pair.Value == main.yp.TextBorderColorF.Color)
                    BorderColorF.SelectedItem = bcf;

                ComboBoxItem bcd = new ComboBoxItem();
                bcd.Content = pair.Key;
                BorderColorD.Items.Add(bcd);
                if (pair.Value == main.yp.TextBorderColorD.Color)
                    BorderColorD.SelectedItem = bcd;

                // The thickness items are not built here; this loop only marks the existing item
                // whose parsed value equals the stored thickness. It runs once for every color
                // entry, and every pass selects the same item.
                foreach (var item in BorderColorThickness.Items)
                {
                    ComboBoxItem bct = (ComboBoxItem)item;
                    if (System.Double.Parse(bct.Content.ToString(), System.Globalization.CultureInfo.InvariantCulture) == main.yp.BorderThickness)
                        bct.IsSelected = true;
                }

                ComboBoxItem stcm = new ComboBoxItem();
                stcm.Content = pair.Key;
                ShadowColorM.Items.Add(stcm);
                if (pair.Value == main.yp.XMLShadowColorM)
                    ShadowColorM.SelectedItem = stcm;

                ComboBoxItem stcf = new ComboBoxItem();
                stcf.Content = pair.Key;
                ShadowColorF.Items.Add(stcf);
                if (pair.Value == main.yp.XMLShadowColorF)
			        ShadowColorF.SelectedItem = stcf;

                ComboBoxItem stcd = new ComboBoxItem();
                stcd.Content = pair.Key;
                ShadowColorD.Items.Add(stcd);
                if (pair.Value == main.yp.XMLShadowColorD)
			        ShadowColorD.SelectedItem = stcd;
            }
            // Font weights come from main.FW_List as name and value pairs, and the item whose
            // value equals the stored weight is preselected.
            foreach (var pair in main.FW_List)
            {
                ComboBoxItem fw = new ComboBoxItem();
                fw.Content = pair.Key;
                FontWeights.Items.Add(fw);
                if (pair.Value == main.yp.fontweight)
                    FontWeights.SelectedItem = fw;
            }
            // A family with a null Source is skipped, so it can neither be listed nor chosen; the
            // match against main.yp.Font is an exact, case-sensitive string comparison.
            foreach (FontFamily ff in System.Windows.Media.Fonts.SystemFontFamilies)
            {
                    ComboBoxItem cmb = new ComboBoxItem();
                    if (ff.Source != null)
                    {
                        cmb.Content = ff.Source;
                        FontFamily.Items.Add(cmb);
                        if (ff.Source.Equals(main.yp.Font))
                            cmb.IsSelected = true;
                    }
            }

		    foreach(var pair in main.FS_List)
            {
                ComboBoxItem fs = new ComboBoxItem();
                fs.Content = pair.Key;
                FontStyle.Items.Add(fs);
			    if (pair.Value == main.yp.fontstyle)
                    FontStyle.SelectedItem = fs;
            }

            // Offers 24 even sizes: 18, 20 and so on up to 64, since the loop stops before 65. A
            // stored size that is odd or outside that range selects nothing, so TF keeps its
            // constructor value.
            for (int i = 18; i < 65; i = i + 2)
            {
                ComboBoxItem fst = new ComboBoxItem();
                fst.Content = i;
                LyricFontSize.Items.Add(fst);
                if (i == main.yp.XMLFontSize)
                    LyricFontSize.SelectedItem = fst;
            }		

            for (int i = 18; i < 65; i = i + 2)
            {
                ComboBoxItem dfst = new ComboBoxItem();
                dfst.Content = i;
                DisplayFontSize.Items.Add(dfst);
                if (i == main.yp.DisplayFontSize)
                    DisplayFontSize.SelectedItem = dfst;
            }

            // Any value other than the three listed cases leaves the first-line alignment with no
            // item selected by this code.
            switch (main.yp.FirstTextAllign)
            {
                case "Justify":
                    FirstLineJustify.IsSelected = true;
				    break;
                case "Left":
                    FirstLineLeft.IsSelected = true;
				    break;
                case "Right":
                    FirstLineRight.IsSelected = true;
				    break;
            }

            switch (main.yp.SecondTextAllign)
            {
                case "Justify":
                    SecondLineJustify.IsSelected = true;
				    break;
                case "Left":
                    SecondLineLeft.IsSelected = true;
				    break;
                case "Right":
                    SecondLineRight.IsSelected = true;
				    break;
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be held down, so checking it first lets the
            // borderless window be dragged from anywhere without an exception on other buttons.
            if (e.LeftButton == MouseButtonState.Pressed)
            { this.DragMove(); }
        }

        private void FirstLinePosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // main is null only while InitializeComponent runs, before the constructor assigns it.
            // A selection raised then is ignored, and FA is set from main.yp a few lines later
            // anyway.
            if (main != null) {
                FA = ((ComboBoxItem)FirstLinePosition.SelectedItem)
                    .Content.ToString();
            }
        }

        private void SecondLinePosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (main != null) {
                // Stores the selected item's text as the alignment string; SaveChanges later
                // writes it to SecondTextAllign unchanged.
                SA = ((ComboBoxItem)SecondLinePosition.SelectedItem)
                    .Content.ToString();
            }
        }
    }
}
