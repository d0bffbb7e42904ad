/*
 * Lets the user move VST effects between the library of available effects and two active chains,
 * microphone and music, keeping the main player window's state in step. Each add updates the list
 * views, the main window's EffectList and allEffect collections, its effect menu and the LxConfig
 * name lists, and saves the configuration at once. Each remove reverses the lists and config,
 * takes the plugin out of the matching collection on win.wz under a lock, then stops and disposes
 * it. The configure button opens an editor for the effect last selected in either chain.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using MelveDex;
using Jacobi.Vst.Interop.Host;
using DirectShowLib;
using MainWindow = A.PlayerWindow;

namespace Seltator
{
    /// <summary>
    /// EffectBplugin.xaml 的交互逻辑
    /// </summary>
    internal sealed partial class EffectBplugin : System.Windows.Window
    {
        public string stringPath = string.Empty;
        /// <summary>
        /// Main window, resolved once in the constructor; every handler reads and changes its
        /// collections and config through this reference.
        /// </summary>
        MainWindow win;
        /// <summary>
        /// Name of the effect last picked in the mic or music list. The selection handlers set it
        /// and EffectConfig_Click looks it up by name; while it is still empty, configure does
        /// nothing.
        /// </summary>
        private string selectedEffect = string.Empty;

        public EffectBplugin()
        {
            InitializeComponent();
            // The cast throws unless the application's main window is of the aliased MainWindow
            // type, so this dialog can only be built while that window is the main window.
            win = (MainWindow)System.Windows.Application.Current.MainWindow;
        }

        /// <summary>
        /// Every add or remove has already been applied and saved when it ran, so OK and Cancel
        /// both only close, and Cancel undoes nothing.
        /// </summary>
        private void EffectOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void EffectCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void EffectConfig_Click(object sender, RoutedEventArgs e)
        {
            VstPluginContext c = null;
            // Linear search by name: the first loaded effect whose name matches wins, whether it
            // sits in the mic or the music chain.
            foreach (LoadedEffect effect in win.EffectList)
            {
                if (selectedEffect == effect.Name)
                {
                    c = effect.Effect;
                    break;
                }
            }

            // No match, either because nothing was selected yet or because the name is no longer
            // loaded, means no editor opens.
            if (c != null)
            {
                Editor editor = new Editor();
                editor.Owner = win;
                editor.Open(c);
                // The editor is owned by the main window and shown modally, so this handler does
                // not return until it closes.
                editor.ShowDialog();
            }
           
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Every library entry that is not yet loaded becomes a row of effectLV, labelled with
            // its name.
            foreach (EffectInfo effect in win.allEffect)
            {
                System.Windows.Controls.ListViewItem item = new System.Windows.Controls.ListViewItem();
                item.Content = effect.Name;
                  effectLV.Items.Add(item);
            }

            for (int i = 0; i < win.EffectList.Count; i++)
            {
                LoadedEffect item = win.EffectList[i];
                if (item.Type == EffectType.MicEffect)
                {
                    System.Windows.Controls.ListViewItem listviewitem = new System.Windows.Controls.ListViewItem();
                    listviewitem.Content = item.Name;
                    // Only names found in LxConfig.MicEffect at index 2 or later get a mic row. A
                    // loaded mic effect whose name appears only earlier, or not at all, is left
                    // out of micLV.
                    for (int j = 2; j < win.LxConfig.MicEffect.Count; j++)
                    {
                        if (win.LxConfig.MicEffect[j] == item.Name)
                        {
                            // Insert at the config position when the list is long enough, else
                            // append. Example: with micLV holding 4 rows and a match at j = 3, the
                            // row goes to index 3; with 2 rows it is appended.
                            if (micLV.Items.Count > j)
                            {
                                micLV.Items.Insert(j , listviewitem);
                            }
                            else
                            {
                                micLV.Items.Add(listviewitem);
                            }
                           
                            // Stopping at the first matching config entry keeps one loaded effect
                            // to one row.
                            break;
                        }
                    }
                }
                else if (item.Type == EffectType.MusicEffect)
                {
                    // Music effects are appended in EffectList order, without consulting
                    // LxConfig.MusicEffect.
                    System.Windows.Controls.ListViewItem listviewitem = new System.Windows.Controls.ListViewItem();
                    listviewitem.Content = item.Name;
                    musicLV.Items.Add(listviewitem);
                }
            }
        }

        private void AddMic_Click(object sender, RoutedEventArgs e)
        {
            // Needs a library selection. The row's Content text is then matched against allEffect
            // by name.
            if (effectLV.SelectedIndex >= 0)
            {
                System.Windows.Controls.ListViewItem item = effectLV.SelectedItem as System.Windows.Controls.ListViewItem;
                for (int i = 0; i < win.allEffect.Count; i++)//遍历所有效果器库
                {
                    EffectInfo info = win.allEffect[i];

                    if (info.Name == item.Content.ToString())
                    {
                        // win.Check returns a plugin context for the file path, or null. On null
                        // the loop stops with nothing changed, so the row stays in the library.
                        VstPluginContext context = win.Check(info.Path);
                        if (context == null)
                        {
                            break;
                        }

                        // Block size in samples is one latency period, treating Latency as
                        // milliseconds with integer division: 20 ms at 44100 Hz gives 882000 /
                        // 1000 = 882. The plugin is then switched on and started before it is
                        // added to the main window's lists.
                        context.PluginCommandStub.SetBlockSize(win.LxConfig.Latency * win.LxConfig.SampleRate / 1000);
                        context.PluginCommandStub.SetSampleRate(win.LxConfig.SampleRate);
                        context.PluginCommandStub.MainsChanged(true);
                        context.PluginCommandStub.StartProcess();
                        LoadedEffect item1 = new LoadedEffect();
                        item1.Name = win.allEffect[i].Name;
                        item1.Path = win.allEffect[i].Path;
                        item1.Type = EffectType.MicEffect;
                        item1.Effect = context;
                        // Record the effect as loaded, append its name to the saved mic list, add
                        // its menu entry and persist the config, all before the UI rows move.
                        win.EffectList.Add(item1);
                        win.LxConfig.MicEffect.Add(win.allEffect[i].Name);
                        win.AddEffectMenu(item1);
                        win.LxConfig.SaveConfig(win.yo);
                        // The same ListViewItem object is moved rather than copied, so it leaves
                        // effectLV before it is added to micLV.
                        effectLV.Items.Remove(item);
                        micLV.Items.Add(item);
                        // The return right after RemoveAt(i) ends the loop, so the shifted indices
                        // are never read.
                        win.allEffect.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        private void RemoveMic_Click(object sender, RoutedEventArgs e)
        {

            // Needs a mic selection. The row moves back to the library and its name leaves the
            // saved mic list before the matching loaded effect is searched.
            if (micLV.HasItems && micLV.SelectedItem != null)
            {
                System.Windows.Controls.ListViewItem item = micLV.SelectedItem as System.Windows.Controls.ListViewItem;
                micLV.Items.Remove(item);
                effectLV.Items.Add(item);
                win.LxConfig.MicEffect.Remove(item.Content.ToString());
                for (int i = 0; i < win.EffectList.Count; i++)
                {
                    LoadedEffect item2 = win.EffectList[i];
                    if (item2.Name == item.Content.ToString())
                    {
                        // The type check keeps a music-chain entry with the same name from being
                        // released here.
                        if (win.EffectList[i].Type == EffectType.MicEffect)
                        {
                            LoadedEffect item1 = win.EffectList[i];
                            win.EffectList.RemoveAt(i);
                            win.LxConfig.MicEffect.Remove(item1.Name);
                            win.LxConfig.SaveConfig(win.yo);
                            // The plugin leaves win.wz.MicEffect under a lock on that list itself.
                            // It is then stopped and switched off, the reverse of the start order
                            // in AddMic_Click.
                            lock (win.wz.MicEffect) win.wz.MicEffect.Remove(item1.Effect);
                            item1.Effect.PluginCommandStub.StopProcess();
                            item1.Effect.PluginCommandStub.MainsChanged(false);
                            // A fresh EffectInfo returns the name and path to the library before
                            // the plugin is disposed and its reference cleared.
                            EffectInfo effectInfo2 = new EffectInfo();
                            effectInfo2.Name = item1.Name;
                            effectInfo2.Path = item1.Path;
                            win.allEffect.Add(effectInfo2);
                            item1.Effect.Dispose();
                            item1.Effect = null;
                            break;
                        }
                    }
                }
            }
        }

        private void AddMusic_Click(object sender, RoutedEventArgs e)
        {
            if (effectLV.SelectedIndex >= 0)
            {
                System.Windows.Controls.ListViewItem item = effectLV.SelectedItem as System.Windows.Controls.ListViewItem;
                for (int i = 0; i < win.allEffect.Count; i++)
                {
                    EffectInfo info = win.allEffect[i];

                    if (info.Name == item.Content.ToString())
                    {
                        // Same steps as AddMic_Click, but for the music chain. The catch discards
                        // any exception, so a plugin that throws during setup leaves only the
                        // steps that had already run.
                        try
                        {
                            VstPluginContext context = win.Check(info.Path);
                            if (context != null)
                            {

                                context.PluginCommandStub.SetBlockSize(win.LxConfig.Latency * win.LxConfig.SampleRate / 1000);
                                context.PluginCommandStub.SetSampleRate(win.LxConfig.SampleRate);
                                context.PluginCommandStub.MainsChanged(true);
                                context.PluginCommandStub.StartProcess();
                                LoadedEffect item1 = new LoadedEffect();
                                item1.Name = win.allEffect[i].Name;
                                item1.Type = EffectType.MusicEffect;
                                item1.Path = win.allEffect[i].Path;
                                item1.Effect = context;
                                win.EffectList.Add(item1);
                                win.AddEffectMenu(item1);
                                win.LxConfig.MusicEffect.Add(win.allEffect[i].Name);
                                win.LxConfig.SaveConfig(win.yo);
                                effectLV.Items.Remove(item);
                                musicLV.Items.Add(item);
                                win.allEffect.RemoveAt(i);
                            }
                        }
                        catch (Exception)
                        {

                        }
                        // Break after the first name match whether or not the plugin loaded. If it
                        // loaded, RemoveAt(i) has already run and no shifted index is read.
                        break;
                    }
                }
            }
        }

        private void RemoveMusic_Click(object sender, RoutedEventArgs e)
        {

            if (musicLV.HasItems && musicLV.SelectedItem != null)
            {
                System.Windows.Controls.ListViewItem item = musicLV.SelectedItem as System.Windows.Controls.ListViewItem;
                musicLV.Items.Remove(item);
                effectLV.Items.Add(item);
                win.LxConfig.MusicEffect.Remove(item.Content.ToString());
                for (int i = 0; i < win.EffectList.Count; i++)
                {
                    LoadedEffect item2 = win.EffectList[i];
                    if (item2.Name == item.Content.ToString())
                    {
                        if (win.EffectList[i].Type == EffectType.MusicEffect)
                        {
                            LoadedEffect item1 = win.EffectList[i];
                            // Unlike RemoveMic_Click, the library entry is re-added before the
                            // effect leaves EffectList. The plugin then leaves win.wz.MusicEffect
                            // under its lock and is stopped, switched off and disposed.
                            EffectInfo info = new EffectInfo();
                            info.Name = item1.Name;
                            info.Path = item1.Path;
                            win.allEffect.Add(info);
                            win.EffectList.RemoveAt(i);
                            win.LxConfig.MusicEffect.Remove(item1.Name);
                            win.LxConfig.SaveConfig(win.yo);
                            lock (win.wz.MusicEffect) win.wz.MusicEffect.Remove(item1.Effect);
                            item1.Effect.PluginCommandStub.StopProcess();
                            item1.Effect.PluginCommandStub.MainsChanged(false);
                            item1.Effect.Dispose();
                            item1.Effect = null;
                            break;
                        }
                    }
                }
            }
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which this event ensures, so a press
            // anywhere on the borderless surface drags the window.
            DragMove();
        }

        private void MicLV_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A selection is recorded only when the mic list holds three or more rows. With two or
            // fewer, selectedEffect keeps its previous value.
            if (micLV.Items.Count > 2)
            {
                if (micLV.SelectedItem != null)
                {
                    selectedEffect = (micLV.SelectedItem as System.Windows.Controls.ListViewItem).Content.ToString();
                }

            }
        }

        private void MusicLV_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same three-row threshold as the mic list before a music selection is recorded.
            if (musicLV.Items.Count > 2)
            {
                if (musicLV.SelectedItem != null)
                {
                    selectedEffect = (musicLV.SelectedItem as System.Windows.Controls.ListViewItem).Content.ToString();
                }
            }
        }
    }
}
