/*
 * Loads, configures and tears down VST effect plug-ins for the player window, keeps their presets
 * in files in the effect folder, and sets localized text on the window's menus and grid columns.
 * LoadEffects scans the effect folder and the VST folder. It opens each plug-in that the
 * configuration lists as a microphone or music effect through LoadPlugin, applies any saved preset
 * with LoadPreset, and records every other file as an available effect. SavePreset writes that
 * same preset file back. The opened effects live in the player object's list, which the menu
 * helpers and UnloadEffects also work on. The remaining members turn CPU and memory counters into
 * text and expose private fields to other windows under other names.
 */
namespace A 
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using Jacobi.Vst.Core;
    using Jacobi.Vst.Core.Host;
    using Jacobi.Vst.Core.Plugin;
    using Jacobi.Vst.Interop.Host;
    using MelveDex;
    using MelveDex.EVRPlayer;
    using Microsoft.Win32;

    internal sealed partial class PlayerWindow : Window, MelveDex.EVRPlayer.GraphEventCallback
    {

        /// <summary>
        /// Runs once, before the type is first used. It fills two fixed 12-entry string tables,
        /// registers two dependency properties owned by Window, and captures a task scheduler for
        /// the current thread.
        /// </summary>
        static PlayerWindow()
        {
            string[] notes = new string[] { VO.AB(8093), VO.AB(8101), VO.AB(8106), VO.AB(8114), VO.AB(8119), VO.AB(8122), VO.AB(8130), VO.AB(8135), VO.AB(8143), VO.AB(8148), VO.AB(8156), VO.AB(8161) };
            Notes = notes;
            string[] names = new string[] { VO.AB(8164), VO.AB(8176), VO.AB(7305), VO.AB(8190), VO.AB(8197), VO.AB(8202), VO.AB(8214), VO.AB(8221), VO.AB(8233), VO.AB(8240), VO.AB(8252), VO.AB(8259) };
            Notesm = names;
            // Registration is keyed by name and owner type, and registering the same name twice on
            // the same owner throws. Doing it here, in the once-only static constructor, avoids a
            // repeat.
            myMSGProperty = DependencyProperty.Register(VO.AB(20592), typeof(string), typeof(Window));
            myMSGLeftPositionProperty = DependencyProperty.Register(VO.AB(20603), typeof(double), typeof(Window));
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException
            // when the current thread has no SynchronizationContext. That failure would surface as
            // a TypeInitializationException, so the class must first be touched on a thread that
            // has one, such as the WPF UI thread. Work queued on MyContext then runs on that
            // thread.
            MyContext = TaskScheduler.FromCurrentSynchronizationContext();
        }

        /// <summary>
        /// Gives the VST folder path, or null when none is found. A value read from a two-level
        /// subkey of HKEY_LOCAL_MACHINE wins. Otherwise a fixed subfolder of My Documents is used,
        /// but only if that folder exists. LoadEffects treats null as "scan only the effect
        /// folder".
        /// </summary>
        public static string VstPluginFolder()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(VO.AB(13861))?.OpenSubKey(VO.AB(13878));
            // The registry key counts only when the value itself is present. A missing key or a
            // missing value both fall through to the My Documents fallback.
            if (key != null && key.GetValue(VO.AB(13885)) != null)
            {
                return key.GetValue(VO.AB(13885)).ToString();
            }
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + VO.AB(13914);
            if (Directory.Exists(folder))
            {
                return folder;
            }
            return null;
        }

        /// <summary>
        /// Loads the configured effects into wz.pl and records the other plug-in files in tt. Call
        /// UnloadEffects first when reloading, because nothing here clears either list, so a second
        /// call would add every effect again. Any exception outside the per-plug-in handlers ends
        /// the whole load silently, leaving whatever was added so far.
        /// </summary>
        private void LoadEffects()
        {
            try
            {
                DirectoryInfo info = new DirectoryInfo(this.zw);
                List<FileInfo> list = new List<FileInfo>();
                // Scans recursively, so plug-ins in subfolders count too. Files from both folders
                // go into one list. If the same file name appears twice, the matching effect is
                // opened and added twice.
                list.AddRange(info.GetFiles(VO.AB(13937), SearchOption.AllDirectories));
                string path = VstPluginFolder();
                if (path != null)
                {
                    DirectoryInfo info2 = new DirectoryInfo(path);
                    list.AddRange(info2.GetFiles(VO.AB(13937), SearchOption.AllDirectories));
                }
                // The outer loop runs over the configured names, so wz.pl holds microphone effects
                // in configuration order, followed by music effects in theirs. A plug-in's name is
                // its file name minus the last four characters: "Reverb.dll" gives "Reverb". The
                // comparison is case-sensitive.
                for (int k = 0; k < this.yp.MicEffect.Count; k++)
                {
                    foreach (FileInfo info3 in list)
                    {
                        if (this.yp.MicEffect[k].Equals(info3.Name.Substring(0, info3.Name.Length - 4)))
                        {
                            try
                            {
                                if (File.Exists(info3.FullName))
                                {
                                    VstPluginContext micContext = null;
                                    try
                                    {
                                        micContext = this.LoadPlugin(info3.FullName);
                                    }
                                    catch (Exception exception)
                                    {
                                        MessageBox.Show(exception.ToString());
                                    }

                                    // Each plug-in gets the player's buffer size and the
                                    // configured sample rate. MainsChanged(true) switches it on
                                    // before StartProcess, and all of this happens before any
                                    // audio is sent through it. The per-file try below keeps one
                                    // failing plug-in from stopping the others.
                                    micContext.PluginCommandStub.SetBlockSize(this.wz.buffersize);
                                    micContext.PluginCommandStub.SetSampleRate(this.yp.SampleRate);
                                    micContext.PluginCommandStub.MainsChanged(true);
                                    micContext.PluginCommandStub.StartProcess();
                                    MelveDex.LoadedEffect item = new MelveDex.LoadedEffect {
                                        Name = info3.Name.Substring(0, info3.Name.Length - 4),
                                        Path = info3.FullName,
                                        Type = MelveDex.EffectType.MicEffect,
                                        Effect = micContext
                                    };
                                    this.wz.pl.Add(item);
                                    // The preset is applied only after the effect has been opened,
                                    // set up and added to the list. LoadPreset needs the open
                                    // plug-in's info and command stub.
                                    this.LoadPreset(item);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                for (int i = 0; i < this.yp.MusicEffect.Count; i++)
                {
                    foreach (FileInfo info4 in list)
                    {
                        if (this.yp.MusicEffect[i].Equals(info4.Name.Substring(0, info4.Name.Length - 4)))
                        {
                            try
                            {
                                if (File.Exists(info4.FullName))
                                {
                                    VstPluginContext musicContext = this.LoadPlugin(info4.FullName);
                                    musicContext.PluginCommandStub.SetBlockSize(this.wz.buffersize);
                                    musicContext.PluginCommandStub.SetSampleRate(this.yp.SampleRate);
                                    musicContext.PluginCommandStub.MainsChanged(true);
                                    musicContext.PluginCommandStub.StartProcess();
                                    MelveDex.LoadedEffect item = new MelveDex.LoadedEffect();
                                    string name = info4.Name.Substring(0, info4.Name.Length - 4);
                                    item.Name = name;
                                    item.Path = info4.FullName;
                                    item.Type = MelveDex.EffectType.MusicEffect;
                                    item.Effect = musicContext;
                                    this.wz.pl.Add(item);
                                    this.LoadPreset(item);
                                }
                                continue;
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                    }
                }
                // Any file whose name is in neither configured list becomes an EffectInfo in tt.
                // That list is kept by name and path only; those plug-ins are not opened.
                foreach (FileInfo info5 in list)
                {
                    string item = info5.Name.Substring(0, info5.Name.Length - 4);
                    if (!this.yp.MicEffect.Contains(item) && !this.yp.MusicEffect.Contains(item))
                    {
                        MelveDex.EffectInfo effect = new MelveDex.EffectInfo();
                        effect.Name = item;
                        effect.Path = info5.FullName;
                        this.tt.Add(effect);
                    }
                }
                // Clears the player's current effect chain, then rebuilds it from wz.pl. Clearing
                // first keeps effects from appearing twice in the chain.
                if (this.wz != null)
                {
                    ClearPlayerEffects.Run(this.wz);
                    AddLoadedEffects.Run(this.wz);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns an int into a four-character code, most significant byte first. On a little-endian
        /// machine, BitConverter gives 0x41424344 as bytes 44 43 42 41. Reversing them gives 41 42
        /// 43 44, which reads as "ABCD". SavePreset stores plug-in IDs in this form.
        /// </summary>
        private static string IntToFourCharCode(int a)
        {
            byte[] bytes = BitConverter.GetBytes(a);
            Array.Reverse(bytes);
            return Encoding.ASCII.GetString(bytes);
        }

        /// <summary>
        /// The inverse of IntToFourCharCode: "ABCD" becomes 0x41424344. ToInt32 reads only the
        /// first four bytes, so a longer code is cut to four. A string shorter than four ASCII
        /// bytes makes it throw, and LoadPreset does not catch that.
        /// </summary>
        private static int FourCharCodeToInt(string a)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(a);
            Array.Reverse(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }       

        /// <summary>
        /// Applies the preset file named after the effect, if there is one. The path is plain
        /// concatenation of zw, the effect name and a fixed suffix, so zw must already end in
        /// whatever separator is needed. A missing file, the wrong chunk marker or a plug-in ID
        /// that doesn't match all return without touching the plug-in.
        /// </summary>
        public void LoadPreset(MelveDex.LoadedEffect a)
        {
            string path = this.zw + a.Name + VO.AB(13948);
            if (!File.Exists(path))
            {
                return;
            }
            bool flag = false;

            if ((((int) a.Effect.PluginInfo.Flags) & 1) == 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            MelveDex.FXP fxp = new MelveDex.FXP();
            fxp.ReadFile(path);
            if (fxp.ChunkMagic != VO.AB(12997))
            {
                return;
            }
            // The file's four-character FxID is converted back to an int and compared with the
            // open plug-in's ID. This keeps a preset saved for one plug-in from being applied to
            // another plug-in of the same name.
            int num = FourCharCodeToInt(fxp.FxID);
            int pluginID = a.Effect.PluginInfo.PluginID;
            if (num != pluginID)
            {
                return;
            }
            // The flag set from the plug-in's flags above is replaced here. The file's FxMagic
            // alone decides whether the data goes in as one opaque chunk or as a list of
            // parameters. The marker SavePreset writes for chunks is one of the two accepted here.
            // Its parameter marker is not, so parameter files take the else branch.
            if (fxp.FxMagic == VO.AB(13187) || fxp.FxMagic == VO.AB(13178))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            if (flag)
            {
                byte[] data = fxp.ChunkData;
                // SetChunk is wrapped in BeginSetProgram and EndSetProgram so the plug-in sees one
                // whole program change. The true argument marks the chunk as a single program
                // rather than a bank, which matches GetChunk(true) in SavePreset.
                a.Effect.PluginCommandStub.BeginSetProgram();
                a.Effect.PluginCommandStub.SetChunk(data, true);
                a.Effect.PluginCommandStub.EndSetProgram();
            }
            else
            {
                float[] parameters = fxp.Parameters;
                a.Effect.PluginCommandStub.BeginSetProgram();
                // Parameters are set by position, from 0 up to the count stored in the file. A
                // file with fewer values than the plug-in has leaves the remaining parameters as
                // they were.
                for (int i = 0; i < parameters.Length; i++)
                {
                    a.Effect.PluginCommandStub.SetParameter(i, parameters[i]);
                }
                a.Effect.PluginCommandStub.EndSetProgram();
            }
        }

        /// <summary>
        /// Writes the effect's current state to the same path LoadPreset reads, overwriting any
        /// earlier file. Bit 1 of the plug-in's flags picks the format. If it is set, the plug-in's
        /// opaque chunk is saved with its length. If not, every parameter value is read out in
        /// index order.
        /// </summary>
        public void SavePreset(MelveDex.LoadedEffect a)
        {
            string str = this.zw + a.Name + VO.AB(13948);
            bool flag = false;

            if ((((int) a.Effect.PluginInfo.Flags) & 1) == 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            MelveDex.FXP fxp = new MelveDex.FXP();
            fxp.ChunkMagic = VO.AB(12997);
            fxp.Version = 1;
            if (flag)
            {
                fxp.FxMagic = VO.AB(13187);
                fxp.ByteSize = 9;
                fxp.FxID = IntToFourCharCode(a.Effect.PluginInfo.PluginID);
                fxp.FxVersion = a.Effect.PluginInfo.PluginVersion;
                fxp.ProgramCount = a.Effect.PluginInfo.ProgramCount;
                fxp.Name = a.Effect.PluginCommandStub.GetProgramName();
                byte[] chunk = a.Effect.PluginCommandStub.GetChunk(true);
                // ChunkSize records the byte count. The cast to int holds for any chunk shorter
                // than 2 GiB.
                fxp.ChunkSize = (int) chunk.LongLength;
                fxp.ChunkData = chunk;
            }
            else
            {
                fxp.FxMagic = VO.AB(13196);
                fxp.ByteSize = 8;
                fxp.FxID = IntToFourCharCode(a.Effect.PluginInfo.PluginID);
                fxp.FxVersion = a.Effect.PluginInfo.PluginVersion;
                fxp.ParameterCount = a.Effect.PluginInfo.ParameterCount;
                fxp.Name = a.Effect.PluginCommandStub.GetProgramName();
                // The array is sized from the plug-in's reported parameter count, so the file
                // always holds one value per parameter. For a plug-in reporting 0 parameters, the
                // list is empty.
                float[] parameters = new float[fxp.ParameterCount];
                for (int i = 0; i < fxp.ParameterCount; i++)
                {
                    parameters[i] = a.Effect.PluginCommandStub.GetParameter(i);
                }
                fxp.Parameters = parameters;
            }
            fxp.WriteFile(str);
        }

        /// <summary>
        /// Opens the plug-in at path a and returns its context, or shows the error and returns
        /// null. Every plug-in shares the single host command stub wz.pj. Each call also adds
        /// another PluginCalled subscription to that stub. The path and stub are stored on the
        /// context under fixed keys for later lookups.
        /// </summary>
        public VstPluginContext LoadPlugin(string a)
        {

            try
            {
                MelveDex.HostCommandStub hostCmdStub = this.wz.pj;
                hostCmdStub.PluginCalled += new EventHandler<MelveDex.PluginCalledEventArgs>(this.HostCmdStub_PluginCalled);
                VstPluginContext context = VstPluginContext.Create(a, hostCmdStub);
                context.Set<string>(VO.AB(13957), a);
                context.Set<MelveDex.HostCommandStub>(VO.AB(13978), hostCmdStub);
                // Open must come before the caller's SetBlockSize, SetSampleRate and StartProcess
                // calls. That is why LoadEffects runs those only after this method returns.
                context.PluginCommandStub.Open();
                return context;
            }
            catch (Exception ex)
            {
                MessageBox.Show(VO.AB(14001) + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Disposes every opened plug-in and empties both lists. Clearing tt as well lets the next
        /// LoadEffects rebuild the available-effect list from scratch. The player's effect chain
        /// itself is not cleared here.
        /// </summary>
        private void UnloadEffects()
        {
            for (int i = 0; i < this.wz.pl.Count; i++)
            {
                MelveDex.LoadedEffect effect = this.wz.pl[i];
                effect.Effect.Dispose();
            }
            this.wz.pl.Clear();
            this.tt.Clear();
        }

        /// <summary>
        /// Runs on each PluginCalled event of the shared host stub that LoadPlugin subscribes to.
        /// The sender must be that stub type, or the cast throws.
        /// </summary>
        public void HostCmdStub_PluginCalled(object sender, MelveDex.PluginCalledEventArgs e)
        {
            MelveDex.HostCommandStub stub = (MelveDex.HostCommandStub) sender;
            VstPluginInfo pluginInfo = stub.PluginContext.PluginInfo;
        }

        /// <summary>
        /// Sets headers for one of four languages, chosen by comparing yp.Language with four fixed
        /// markers. Any other value leaves every header as it is. The context-menu resource is
        /// expected to have at least nine MenuItem children and the grid at least three columns.
        /// Otherwise an index or null error is thrown.
        /// </summary>
        private void SetMenuLanguage()
        {
            string language = this.yp.Language;
            if (language == VO.AB(7259))
            {
                // In this branch, item 0 of the resource menu is set last, where the other
                // branches set it first. The order has no effect on the result, because each
                // header is set independently.
                this.abu.Header = XJ.WQ;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[1] as MenuItem).Header = XJ.ZE;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[2] as MenuItem).Header = XJ.HF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[3] as MenuItem).Header = XJ.LF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[4] as MenuItem).Header = XJ.QF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[5] as MenuItem).Header = XJ.UF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[6] as MenuItem).Header = XJ.YF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[7] as MenuItem).Header = XJ.CG;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[8] as MenuItem).Header = XJ.CB(VO.AB(7259));
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[0] as MenuItem).Header = XJ.VE;
                // The first three columns of the afr grid get this language's titles. Any further
                // columns keep their current headers.
                this.afr.Columns[0].Header = XJ.BE;
                this.afr.Columns[1].Header = XJ.FE;
                this.afr.Columns[2].Header = XJ.NE;
                // The ace menu can hold different numbers of items. With 7 or more, items 4 and 6
                // are renamed. With exactly 5, only item 4 is renamed. With 6 or fewer than 5,
                // neither is renamed.
                if (this.ace.Items.Count >= 7)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.PD;
                    (this.ace.Items[6] as MenuItem).Header = XJ.TD;
                }
                else if (this.ace.Items.Count == 5)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.PD;
                }
                // Every named menu item gets this language's header. Each of the four branches
                // sets the same 33 controls, so a control added to one branch must be added to all
                // four.
                this.aby.Header = XJ.AL;
                this.adp.Header = XJ.FK;
                this.adq.Header = XJ.JK;
                this.adr.Header = XJ.KK;
                this.ads.Header = XJ.LK;
                this.adt.Header = XJ.MK;
                this.abz.Header = XJ.EL;
                this.acd.Header = XJ.IL;
                this.ace.Header = XJ.ML;
                this.acf.Header = XJ.UL;
                this.aep.Header = XJ.YL;
                this.aeq.Header = XJ.CM;
                this.aer.Header = XJ.GM;
                this.aes.Header = XJ.NI;
                this.acv.Header = XJ.RH;
                this.acw.Header = XJ.KM;
                this.acx.Header = XJ.OM;
                this.adv.Header = XJ.IH;
                this.adw.Header = XJ.WM;
                this.adx.Header = XJ.LJ;
                this.ady.Header = XJ.FN;
                this.adz.Header = XJ.JN;
                this.aea.Header = XJ.OG;
                this.aeb.Header = XJ.NN;
                this.aec.Header = XJ.BK;
                this.aed.Header = XJ.RI;
                this.aee.Header = XJ.RN;
                this.aei.Header = XJ.RO;
                this.aej.Header = XJ.AH;
                this.aek.Header = XJ.TJ;
                this.ael.Header = XJ.PJ;
                this.aem.Header = XJ.SG;
                this.aen.Header = XJ.EO;
            }
            else if (language == VO.AB(14016))
            {
                // Second language branch. Each item takes the entry one step along from the first
                // branch, and the menu's ninth item gets XJ.CB of this branch's marker.
                this.abu.Header = XJ.XQ;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[0] as MenuItem).Header = XJ.WE;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[1] as MenuItem).Header = XJ.AF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[2] as MenuItem).Header = XJ.IF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[3] as MenuItem).Header = XJ.NF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[4] as MenuItem).Header = XJ.RF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[5] as MenuItem).Header = XJ.VF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[6] as MenuItem).Header = XJ.ZF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[7] as MenuItem).Header = XJ.DG;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[8] as MenuItem).Header = XJ.CB(VO.AB(14016));
                // Same three grid columns as the first branch, with this language's titles.
                this.afr.Columns[0].Header = XJ.CE;
                this.afr.Columns[1].Header = XJ.GE;
                this.afr.Columns[2].Header = XJ.OE;
                // Same item-count rule for the ace menu as the first branch: items 4 and 6 when
                // there are at least 7, item 4 alone when there are exactly 5.
                if (this.ace.Items.Count >= 7)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.QD;
                    (this.ace.Items[6] as MenuItem).Header = XJ.UD;
                }
                else if (this.ace.Items.Count == 5)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.QD;
                }
                this.aby.Header = XJ.BL;
                this.adp.Header = XJ.GK;
                this.adq.Header = XJ.NK;
                this.adr.Header = XJ.PK;
                this.ads.Header = XJ.QK;
                this.adt.Header = XJ.RK;
                this.abz.Header = XJ.FL;
                this.acd.Header = XJ.JL;
                this.ace.Header = XJ.NL;
                this.acf.Header = XJ.VL;
                this.aep.Header = XJ.ZL;
                this.aeq.Header = XJ.DM;
                this.aer.Header = XJ.HM;
                this.aes.Header = XJ.OI;
                this.acv.Header = XJ.SH;
                this.acw.Header = XJ.LM;
                this.acx.Header = XJ.PM;
                this.adv.Header = XJ.JH;
                this.adw.Header = XJ.XM;
                this.adx.Header = XJ.MJ;
                this.ady.Header = XJ.GN;
                this.adz.Header = XJ.KN;
                this.aea.Header = XJ.PG;
                this.aeb.Header = XJ.ON;
                this.aec.Header = XJ.CK;
                this.aed.Header = XJ.SI;
                this.aee.Header = XJ.SN;
                this.aei.Header = XJ.SO;
                this.aej.Header = XJ.BH;
                this.aek.Header = XJ.UJ;
                this.ael.Header = XJ.QJ;
                this.aem.Header = XJ.TG;
                this.aen.Header = XJ.FO;
            }
            else if (language == VO.AB(14027))
            {
                // Third language branch. It follows the same pattern and item order as the second.
                this.abu.Header = XJ.YQ;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[0] as MenuItem).Header = XJ.XE;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[1] as MenuItem).Header = XJ.BF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[2] as MenuItem).Header = XJ.JF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[3] as MenuItem).Header = XJ.OF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[4] as MenuItem).Header = XJ.SF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[5] as MenuItem).Header = XJ.WF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[6] as MenuItem).Header = XJ.AG;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[7] as MenuItem).Header = XJ.EG;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[8] as MenuItem).Header = XJ.CB(VO.AB(14027));
                this.afr.Columns[0].Header = XJ.DE;
                this.afr.Columns[1].Header = XJ.HE;
                this.afr.Columns[2].Header = XJ.PE;
                // Same item-count rule for the ace menu as in the other branches.
                if (this.ace.Items.Count >= 7)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.RD;
                    (this.ace.Items[6] as MenuItem).Header = XJ.VD;
                }
                else if (this.ace.Items.Count == 5)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.RD;
                }
                this.aby.Header = XJ.CL;
                this.adp.Header = XJ.HK;
                this.adq.Header = XJ.SK;
                this.adr.Header = XJ.TK;
                this.ads.Header = XJ.UK;
                this.adt.Header = XJ.VK;
                this.abz.Header = XJ.GL;
                this.acd.Header = XJ.KL;
                this.ace.Header = XJ.OL;
                this.acf.Header = XJ.WL;
                this.aep.Header = XJ.AM;
                this.aeq.Header = XJ.EM;
                this.aer.Header = XJ.IM;
                this.aes.Header = XJ.PI;
                this.acv.Header = XJ.TH;
                this.acw.Header = XJ.MM;
                this.acx.Header = XJ.QM;
                this.adv.Header = XJ.KH;
                this.adw.Header = XJ.YM;
                this.adx.Header = XJ.NJ;
                this.ady.Header = XJ.HN;
                this.adz.Header = XJ.LN;
                this.aea.Header = XJ.QG;
                this.aeb.Header = XJ.PN;
                this.aec.Header = XJ.DK;
                this.aed.Header = XJ.TI;
                this.aee.Header = XJ.TN;
                this.aei.Header = XJ.TO;
                this.aej.Header = XJ.CH;
                this.aek.Header = XJ.VJ;
                this.ael.Header = XJ.RJ;
                this.aem.Header = XJ.UG;
                this.aen.Header = XJ.GO;
            }
            else if (language == VO.AB(14038))
            {
                // Fourth language branch. It follows the same pattern and item order as the second
                // and third.
                this.abu.Header = XJ.ZQ;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[0] as MenuItem).Header = XJ.YE;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[1] as MenuItem).Header = XJ.CF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[2] as MenuItem).Header = XJ.KF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[3] as MenuItem).Header = XJ.PF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[4] as MenuItem).Header = XJ.TF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[5] as MenuItem).Header = XJ.XF;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[6] as MenuItem).Header = XJ.BG;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[7] as MenuItem).Header = XJ.FG;
                (((MenuItem) this.Resources[VO.AB(14049)]).Items[8] as MenuItem).Header = XJ.CB(VO.AB(14038));

                this.afr.Columns[0].Header = XJ.EE;
                this.afr.Columns[1].Header = XJ.IE;
                this.afr.Columns[2].Header = XJ.QE;
                // Same item-count rule for the ace menu as in the other branches.
                if (this.ace.Items.Count >= 7)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.SD;
                    (this.ace.Items[6] as MenuItem).Header = XJ.WD;
                }
                else if (this.ace.Items.Count == 5)
                {
                    (this.ace.Items[4] as MenuItem).Header = XJ.SD;
                }
                this.aby.Header = XJ.DL;
                this.adp.Header = XJ.IK;
                this.adq.Header = XJ.WK;
                this.adr.Header = XJ.XK;
                this.ads.Header = XJ.YK;
                this.adt.Header = XJ.ZK;
                this.abz.Header = XJ.HL;
                this.acd.Header = XJ.LL;
                this.ace.Header = XJ.PL;
                this.acf.Header = XJ.XL;
                this.aep.Header = XJ.BM;
                this.aeq.Header = XJ.FM;
                this.aer.Header = XJ.JM;
                this.aes.Header = XJ.QI;
                this.acv.Header = XJ.UH;
                this.acw.Header = XJ.NM;
                this.acx.Header = XJ.RM;
                this.adv.Header = XJ.LH;
                this.adw.Header = XJ.ZM;
                this.adx.Header = XJ.OJ;
                this.ady.Header = XJ.IN;
                this.adz.Header = XJ.MN;
                this.aea.Header = XJ.RG;
                this.aeb.Header = XJ.QN;
                this.aec.Header = XJ.EK;
                this.aed.Header = XJ.UI;
                this.aee.Header = XJ.UN;
                this.aei.Header = XJ.UO;
                this.aej.Header = XJ.DH;
                this.aek.Header = XJ.WJ;
                this.ael.Header = XJ.SJ;
                this.aem.Header = XJ.VG;
                this.aen.Header = XJ.HO;
            }
        }

        /// <summary>
        /// Samples the counter tu and divides by tw with integer division. A reading of 250 with tw
        /// at 4 gives 62, which is above 30, so the text includes "62". Up to 30, a fixed text
        /// without a number is returned. The counter's first NextValue sample is often 0.
        /// </summary>
        public string CpuLoadText()
        {
            int num2 = ((int) this.tu.NextValue()) / this.tw;
            if (num2 > 30)
            {
                return (VO.AB(14086) + num2.ToString() + VO.AB(14097));
            }
            return VO.AB(14102);
        }

        public string MemoryText()
        {
            // Converts the counter reading to whole units of 0x1000000 bytes, which is 16 MiB,
            // rounding down. 536,870,912 gives 32. A reading of 2 GiB or more overflows the int
            // cast.
            int num2 = ((int) this.tv.NextValue()) / 0x1000000;
            return (VO.AB(14119) + num2.ToString() + VO.AB(14130));
        }       

        // the player's VST effects as loaded now: its microphone chain, and one menu item each (after LoadEffects, after the effect window)
        internal void ShowLoadedEffects(VIPplayer a)
        {
            // Rebuilds the player's effect chain from its list before updating the menu, so the
            // chain and the menu items stay in step.
            ClearPlayerEffects.Run(a);
            AddLoadedEffects.Run(a);
            ItemsControl menu = (ItemsControl)this.adu.Parent;
            // Removes the old effect items, found by a LoadedEffect in their Tag. Going from the
            // end keeps the indexes of items not yet checked valid while items are removed.
            for (int i = menu.Items.Count - 1; i >= 0; i--)
            {
                if (menu.Items[i] is MenuItem item && item.Tag is MelveDex.LoadedEffect)
                    menu.Items.RemoveAt(i);
            }
            // Each AddEffectMenu call inserts right after adu, pushing earlier inserts down.
            // Adding in reverse keeps list order. For pl = [A, B, C], it inserts C, then B, then
            // A, leaving A, B, C below adu.
            for (int i = a.pl.Count - 1; i >= 0; i--)
                this.AddEffectMenu(a.pl[i]);
        }

        // a loaded effect's menu item, after the effects item: it opens the plug-in's editor
        internal void AddEffectMenu(MelveDex.LoadedEffect a)
        {
            // The Tag holds the effect, which lets ShowLoadedEffects find and remove this item
            // later.
            MenuItem item = new MenuItem();
            item.Header = a.Name;
            item.Tag = a;
            // The handler captures a. Each click opens a new modal editor, owned by this window,
            // on that effect's plug-in context.
            item.Click += (sender, e) =>
            {
                Editor editor = new Editor();
                editor.Owner = this;
                editor.Open(a.Effect);
                editor.ShowDialog();
            };
            ItemsControl menu = (ItemsControl)this.adu.Parent;
            // Places the item directly below adu in adu's parent menu. This needs adu's Parent to
            // be an ItemsControl, or the cast throws.
            menu.Items.Insert(menu.Items.IndexOf(this.adu) + 1, item);
        }

        // the names the dialogs (IK, SingerSetupWindow, SettingsWindow, EffectBplugin) and the second screen (Monitor) use for the player's members
        internal Config CurrentLanguage { get { return yp; } }
        /// <summary>
        /// CurrentLanguage, LxConfig, settings and Monitor_Modal all return the same yp object. A
        /// change through one of them shows through all four.
        /// </summary>
        internal Config LxConfig { get { return yp; } }
        internal Config settings { get { return yp; } }
        internal Config Monitor_Modal { get { return yp; } }
        internal string MacAddress { get { return aau; } }
        /// <summary>
        /// Forwards key and id to CB unchanged.
        /// </summary>
        internal DateTime GetExpireDate(string key, string id) { return CB(key, id); }
        internal string SettingsFile { get { return yo; } }
        internal string[] LoginData { get { return va; } }
        /// <summary>
        /// The live list, not a copy. Adding to or removing from it changes what LoadEffects,
        /// UnloadEffects and ShowLoadedEffects work on.
        /// </summary>
        internal List<MelveDex.LoadedEffect> EffectList { get { return wz.pl; } }
        internal List<MelveDex.EffectInfo> allEffect { get { return tt; } }
        /// <summary>
        /// Returns an opened context or null, exactly as LoadPlugin does. The context is not added
        /// to wz.pl, so the caller keeps it and must dispose it.
        /// </summary>
        internal VstPluginContext Check(string path) { return LoadPlugin(path); }
        /// <summary>
        /// Unlike the read-only members, this one also replaces ug.
        /// </summary>
        internal System.Windows.Media.FontFamily FONTSTYLE { get { return ug; } set { ug = value; } }
        internal TextBlock CurrentSinger { get { return afl; } }
        internal List<KeyValuePair<string, System.Windows.Media.Color>> color_list { get { return uk; } }
        internal List<KeyValuePair<string, FontWeight>> FW_List { get { return ul; } }
        internal List<KeyValuePair<string, FontStyle>> FS_List { get { return um; } }
        internal BackGround MainGridBackGround { get { return xa; } }
        /// <summary>
        /// Reads aav's current text each time it is read; nothing is cached.
        /// </summary>
        internal string playtick { get { return aav.Text; } }
        internal System.Windows.Media.VisualBrush media { get { return yz; } }
        internal System.Windows.Media.ImageSource image_source { get { return za; } }
        internal System.Windows.Media.ImageSource background { get { return uy; } }
        internal System.Windows.Media.ImageSource announce { get { return uz; } }
        /// <summary>
        /// Returns wz typed as object, so callers must cast it back to use it.
        /// </summary>
        internal object CameraPlayer { get { return wz; } }
    }
}
