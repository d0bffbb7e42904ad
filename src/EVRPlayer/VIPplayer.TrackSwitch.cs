/*
 * Applies audio-track, seek and video-size changes to a VIPplayer through small nested classes
 * whose fields are filled in before their Apply method runs. AudioTrackSwitch and PositionSetter
 * hold the player's m_Lock while they change it. VideoResizeByLParam and VideoResize take no lock
 * and send a size either to pEVRVideoDisplay or to ResizeElement. Each Apply chooses between two
 * paths, either by comparing the player field with an A.WO.AB value or by whether pEVRVideoDisplay
 * is set. The constructors are empty, so callers must assign owner and the input fields before
 * calling Apply.
 */
using DirectShowLib;
using MediaFoundation;
using MediaFoundation.EVR;
using MediaFoundation.Misc;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Media3D;
using System.Runtime.InteropServices.ComTypes;

namespace MelveDex.EVRPlayer
{
    using Monitor = System.Threading.Monitor;
    public partial class VIPplayer : System.Windows.Controls.Image, IMFAsyncCallback, IDisposable
    {
    /// <summary>
    /// Plain value type with public fields only; default(AudioStream) has id and language at 0 and
    /// Name null.
    /// </summary>
    public struct AudioStream
        {
            public int id;
            /// <summary>
            /// language holds an int, not a string, and stays 0 until assigned.
            /// </summary>
            public int language;
            /// <summary>
            /// Name is a reference field and is null until assigned, so readers must allow for a
            /// missing name.
            /// </summary>
            public string Name;
        }
    /// <summary>
    /// No member has an explicit value, so each takes its declaration position starting at zero.
    /// Inserting or moving a member renumbers every member after it, which changes the meaning of
    /// any stored or int-cast state.
    /// </summary>
    public enum PlayerState
        {
            /// <summary>
            /// Ready is 0, so it is also default(PlayerState), the value of any PlayerState field
            /// that was never assigned.
            /// </summary>
            Ready,
            OpenPending,
            ReadyStart,
            Started,
            PausePending,
            Paused,
            StartPending,
            Stopped,
            Ended,
            Next,
            SessionClosed,
            Running,
            Closed,
            Stepping,
            Playing,
            /// <summary>
            /// Open is the last member and so equals 15. OpenPending is 1, so the numeric order of
            /// the states does not keep related names together.
            /// </summary>
            Open
        }

        private sealed partial class AudioTrackSwitch
        {
            /// <summary>
            /// Sets boy.CurrentAudioTrack and boy.CurrentBalance from two inputs: the switch value
            /// derived from boy.AudioTrackCount and the first A.RTB.AB test on boz that passes. It
            /// then writes IsPlaying and a balance either to the ny, nz, oa, ob members or to the
            /// oc, od, oe, of members, depending on boy.player. The later _out, nh and track-count
            /// steps also run inside the same m_Lock scope, so code that takes that lock never sees
            /// the switch half applied.
            /// </summary>
            public void Apply()
            {
                // syncRoot keeps the object that was actually locked, so the finally block exits
                // that same object even if boy.m_Lock is reassigned inside the try.
                object syncRoot = null;
                // Monitor.Enter(object, ref bool) throws ArgumentException unless this flag is
                // false on entry. Afterward the flag reports whether the lock was really taken,
                // and finally relies on it.
                bool lockTaken = A.WO.AB(81327) != 0;
                try
                {
                    // The lock object is captured into syncRoot as the argument is evaluated.
                    // Enter sets lockTaken even if an exception interrupts it, so the finally
                    // block sees an accurate flag.
                    Monitor.Enter(syncRoot = this.boy.m_Lock, ref lockTaken);
                    // IsSwap selects one of two near-identical switch tables. They differ in every
                    // A.WO.AB argument and, in case 1, in the order of the two boz tests, so the
                    // same boz can give a different track and balance under each table.
                    if (this.boy.IsSwap)
                    {
                        int trackIndex;
                        // The switch value is AudioTrackCount minus an A.WO.AB result. Only 0 to 3
                        // have cases, so any other value leaves track and balance untouched and
                        // control goes straight to the _out, nh and track-count steps after the
                        // switch.
                        switch (trackIndex = this.boy.AudioTrackCount - A.WO.AB(81331))
                        {
                            // Two boz tests are tried in order and the first one that passes wins.
                            // If neither passes, the case ends without changing anything.
                            case 0:
                                if (A.RTB.AB(this.boz, A.VO.AB(9899)))
                                {
                                    // Track and balance are stored on boy first, because the group
                                    // writes that follow copy CurrentBalance from boy rather than
                                    // reading the A.WO.AB value again.
                                    this.boy.CurrentAudioTrack = A.WO.AB(81335);
                                    this.boy.CurrentBalance = A.WO.AB(81339);
                                    // boy.player is compared as an int. A match selects the ny,
                                    // nz, oa, ob group; any other value selects oc, od, oe, of. In
                                    // this case each branch writes the balance to the first member
                                    // of its group and sets IsPlaying on all four.
                                    if ((int)this.boy.player == A.WO.AB(81343))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(81347) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81351) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81355) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81359) != 0);
                                        // This break leaves the whole switch and skips the oc–of
                                        // writes below. Throughout the IsSwap table, this
                                        // early-break shape takes the place of an else.
                                        break;
                                    }
                                    this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81363) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81367) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81371) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81375) != 0);
                                    break;
                                }
                                else
                                {
                                    // If the second test fails too, the case breaks out with no
                                    // assignment, so boz keeps the previous track and balance.
                                    if (!A.RTB.AB(this.boz, A.VO.AB(7203)))
                                    {
                                        break;
                                    }
                                    this.boy.CurrentAudioTrack = A.WO.AB(81379);
                                    this.boy.CurrentBalance = A.WO.AB(81383);
                                    if ((int)this.boy.player == A.WO.AB(81387))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(81391) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81395) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81399) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81403) != 0);
                                        break;
                                    }
                                    this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81407) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81411) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81415) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81419) != 0);
                                    break;
                                }
                            // Case 1 of the IsSwap table tests the A.VO.AB(9899) match before the
                            // A.VO.AB(7203) match. The other table tries them in the reverse
                            // order.
                            case 1:
                                if (A.RTB.AB(this.boz, A.VO.AB(9899)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81423);
                                    this.boy.CurrentBalance = A.WO.AB(81427);
                                    // ny receives the balance before the player comparison, so
                                    // this write happens even when the oc–of branch below is
                                    // taken.
                                    this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                    if ((int)this.boy.player == A.WO.AB(81431))
                                    {
                                        this.boy.ny.IsPlaying = (A.WO.AB(81435) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81439) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81443) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81447) != 0);
                                        break;
                                    }
                                    // In the oc–of branch of this option, the balance goes to od,
                                    // not oc, while IsPlaying is still set on all four members.
                                    this.boy.od.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.od.IsPlaying = (A.WO.AB(81451) != 0);
                                    this.boy.oc.IsPlaying = (A.WO.AB(81455) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81459) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81463) != 0);
                                    break;
                                }
                                else
                                {
                                    if (!A.RTB.AB(this.boz, A.VO.AB(7203)))
                                    {
                                        break;
                                    }
                                    this.boy.CurrentAudioTrack = A.WO.AB(81467);
                                    this.boy.CurrentBalance = A.WO.AB(81471);
                                    // For the second option of case 1, the balance target is nz in
                                    // the player branch and oc in the other branch.
                                    if ((int)this.boy.player == A.WO.AB(81475))
                                    {
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        // ny.IsPlaying changes only when A.YVB.AB accepts
                                        // boy.pi.AudioDriver. Otherwise ny keeps whatever
                                        // IsPlaying it already had, while nz, oa and ob are set
                                        // unconditionally.
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(81479) != 0);
                                        }
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.nz.IsPlaying = (A.WO.AB(81483) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81487) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81491) != 0);
                                        break;
                                    }
                                    this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.od.IsPlaying = (A.WO.AB(81495) != 0);
                                    this.boy.oc.IsPlaying = (A.WO.AB(81499) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81503) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81507) != 0);
                                    break;
                                }
                            // Case 2 adds a third option. The balance target follows the position
                            // of the matching test: the first gives ny or oc, the second nz or od,
                            // and the third oa or oe.
                            case 2:
                                // The first option here tests A.VO.AB(67203); the A.VO.AB(9899)
                                // and A.VO.AB(7203) tests used by cases 0 and 1 do not appear in
                                // this case.
                                if (A.RTB.AB(this.boz, A.VO.AB(67203)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81511);
                                    this.boy.CurrentBalance = A.WO.AB(81515);
                                    if ((int)this.boy.player == A.WO.AB(81519))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(81523) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81527) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81531) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81535) != 0);
                                        break;
                                    }
                                    this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81539) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81543) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81547) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81551) != 0);
                                    break;
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67216)))
                                {
                                    // Second option of case 2: nz or od takes the balance, and
                                    // ny.IsPlaying is again guarded by the pi.AudioDriver test in
                                    // the player branch.
                                    this.boy.CurrentAudioTrack = A.WO.AB(81555);
                                    this.boy.CurrentBalance = A.WO.AB(81559);
                                    if ((int)this.boy.player == A.WO.AB(81563))
                                    {
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(81567) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(81571) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81575) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81579) != 0);
                                        break;
                                    }
                                    this.boy.od.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81583) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81587) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81591) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81595) != 0);
                                    break;
                                }
                                else
                                {
                                    // If the third test fails as well, the case breaks with no
                                    // change to track or balance.
                                    if (!A.RTB.AB(this.boz, A.VO.AB(67229)))
                                    {
                                        break;
                                    }
                                    this.boy.CurrentAudioTrack = A.WO.AB(81599);
                                    this.boy.CurrentBalance = A.WO.AB(81603);
                                    if ((int)this.boy.player == A.WO.AB(81607))
                                    {
                                        // For the third option the player branch writes the
                                        // balance to oa, and the other branch writes it to oe.
                                        this.boy.oa.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(81611) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(81615) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81619) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81623) != 0);
                                        break;
                                    }
                                    this.boy.oe.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81627) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81631) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81635) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81639) != 0);
                                    break;
                                }
                            // Case 3 has four options. The first two each accept either of two
                            // tests joined by ||, which short-circuits, so the second A.RTB.AB
                            // call runs only when the first returns false.
                            case 3:
                                // Example: a boz that passes only the A.VO.AB(67216) test fails
                                // this condition, passes the next one, and ends with nz (player
                                // branch) or od (other branch) holding the balance.
                                if (A.RTB.AB(this.boz, A.VO.AB(67203)) || A.RTB.AB(this.boz, A.VO.AB(7203)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81643);
                                    this.boy.CurrentBalance = A.WO.AB(81647);
                                    if ((int)this.boy.player == A.WO.AB(81651))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(81655) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81659) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81663) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81667) != 0);
                                        break;
                                    }
                                    this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81671) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81675) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81679) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81683) != 0);
                                    break;
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67216)) || A.RTB.AB(this.boz, A.VO.AB(9899)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81687);
                                    this.boy.CurrentBalance = A.WO.AB(81691);
                                    if ((int)this.boy.player == A.WO.AB(81695))
                                    {
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(81699) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(81703) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81707) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81711) != 0);
                                        break;
                                    }
                                    this.boy.od.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81715) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81719) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81723) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81727) != 0);
                                    break;
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67229)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81731);
                                    this.boy.CurrentBalance = A.WO.AB(81735);
                                    if ((int)this.boy.player == A.WO.AB(81739))
                                    {
                                        this.boy.oa.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(81743) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(81747) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81751) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81755) != 0);
                                        break;
                                    }
                                    this.boy.oe.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81759) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81763) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81767) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81771) != 0);
                                    break;
                                }
                                else
                                {
                                    // The fourth option, the A.VO.AB(67242) test, appears only in
                                    // case 3. If it fails too, track and balance stay as they
                                    // were.
                                    if (!A.RTB.AB(this.boz, A.VO.AB(67242)))
                                    {
                                        break;
                                    }
                                    this.boy.CurrentAudioTrack = A.WO.AB(81775);
                                    this.boy.CurrentBalance = A.WO.AB(81779);
                                    if ((int)this.boy.player == A.WO.AB(81783))
                                    {
                                        // The fourth option writes the balance to ob or of,
                                        // completing the mapping from position to member: ny/oc,
                                        // nz/od, oa/oe, ob/of.
                                        this.boy.ob.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(81787) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(81791) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81795) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81799) != 0);
                                        break;
                                    }
                                    this.boy.of.CurrentBalance = this.boy.CurrentBalance;
                                    this.boy.oc.IsPlaying = (A.WO.AB(81803) != 0);
                                    this.boy.od.IsPlaying = (A.WO.AB(81807) != 0);
                                    this.boy.oe.IsPlaying = (A.WO.AB(81811) != 0);
                                    this.boy.of.IsPlaying = (A.WO.AB(81815) != 0);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        int trackIndex;
                        // Same offset form as the IsSwap table, but with its own A.WO.AB argument.
                        // Values 0 to 3 are matched again, and any other value falls through with
                        // nothing done.
                        switch (trackIndex = this.boy.AudioTrackCount - A.WO.AB(81819))
                        {
                            // This table uses if / else-if chains with one break per case instead
                            // of early breaks. A boz that matches none of a case's tests reaches
                            // that break without any change.
                            case 0:
                                if (A.RTB.AB(this.boz, A.VO.AB(9899)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81823);
                                    this.boy.CurrentBalance = A.WO.AB(81827);
                                    // As in the IsSwap table, a matching player value selects
                                    // ny–ob and any other value selects oc–of. Here an explicit
                                    // else is used instead of an early break.
                                    if ((int)this.boy.player == A.WO.AB(81831))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(81835) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81839) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81843) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81847) != 0);
                                    }
                                    else
                                    {
                                        this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(81851) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(81855) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(81859) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(81863) != 0);
                                    }
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(7203)))
                                {
                                    // The second option of case 0 writes to the same members as
                                    // the first option; only the A.WO.AB arguments for track,
                                    // balance and flags differ.
                                    this.boy.CurrentAudioTrack = A.WO.AB(81867);
                                    this.boy.CurrentBalance = A.WO.AB(81871);
                                    if ((int)this.boy.player == A.WO.AB(81875))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(81879) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81883) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81887) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81891) != 0);
                                    }
                                    else
                                    {
                                        this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(81895) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(81899) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(81903) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(81907) != 0);
                                    }
                                }
                                break;
                            case 1:
                                // This table's case 1 tries the A.VO.AB(7203) test first, so a boz
                                // satisfying it takes the first block's values. The IsSwap table
                                // handles that same test in its second block.
                                if (A.RTB.AB(this.boz, A.VO.AB(7203)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81911);
                                    this.boy.CurrentBalance = A.WO.AB(81915);
                                    if ((int)this.boy.player == A.WO.AB(81919))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(81923) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(81927) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81931) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81935) != 0);
                                    }
                                    else
                                    {
                                        // Non-player branch: od takes the balance for this first
                                        // option, the reverse of the IsSwap table, where od
                                        // belongs to the 9899 option.
                                        this.boy.od.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.od.IsPlaying = (A.WO.AB(81939) != 0);
                                        this.boy.oc.IsPlaying = (A.WO.AB(81943) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(81947) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(81951) != 0);
                                    }
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(9899)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81955);
                                    this.boy.CurrentBalance = A.WO.AB(81959);
                                    if ((int)this.boy.player == A.WO.AB(81963))
                                    {
                                        // Player branch of the 9899 option: nz takes the balance,
                                        // and ny.IsPlaying is set only when the pi.AudioDriver
                                        // test passes.
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(81967) != 0);
                                        }
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.nz.IsPlaying = (A.WO.AB(81971) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(81975) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(81979) != 0);
                                    }
                                    else
                                    {
                                        this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.od.IsPlaying = (A.WO.AB(81983) != 0);
                                        this.boy.oc.IsPlaying = (A.WO.AB(81987) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(81991) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(81995) != 0);
                                    }
                                }
                                break;
                            case 2:
                                // Case 2 mirrors the IsSwap table's case 2 in test order and in
                                // balance targets, differing only in the A.WO.AB arguments.
                                if (A.RTB.AB(this.boz, A.VO.AB(67203)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(81999);
                                    this.boy.CurrentBalance = A.WO.AB(82003);
                                    if ((int)this.boy.player == A.WO.AB(82007))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(82011) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(82015) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(82019) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(82023) != 0);
                                    }
                                    else
                                    {
                                        this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(82027) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(82031) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(82035) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(82039) != 0);
                                    }
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67216)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(82043);
                                    this.boy.CurrentBalance = A.WO.AB(82047);
                                    if ((int)this.boy.player == A.WO.AB(82051))
                                    {
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(82055) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(82059) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(82063) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(82067) != 0);
                                    }
                                    else
                                    {
                                        this.boy.od.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(82071) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(82075) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(82079) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(82083) != 0);
                                    }
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67229)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(82087);
                                    this.boy.CurrentBalance = A.WO.AB(82091);
                                    if ((int)this.boy.player == A.WO.AB(82095))
                                    {
                                        this.boy.oa.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(82099) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(82103) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(82107) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(82111) != 0);
                                    }
                                    else
                                    {
                                        this.boy.oe.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(82115) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(82119) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(82123) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(82127) != 0);
                                    }
                                }
                                break;
                            case 3:
                                // Case 3 follows the same four-option layout as the IsSwap table.
                                // Because of the || short-circuiting, the 7203 test is reached
                                // only when the 67203 test fails.
                                if (A.RTB.AB(this.boz, A.VO.AB(67203)) || A.RTB.AB(this.boz, A.VO.AB(7203)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(82131);
                                    this.boy.CurrentBalance = A.WO.AB(82135);
                                    if ((int)this.boy.player == A.WO.AB(82139))
                                    {
                                        this.boy.ny.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.ny.IsPlaying = (A.WO.AB(82143) != 0);
                                        this.boy.nz.IsPlaying = (A.WO.AB(82147) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(82151) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(82155) != 0);
                                    }
                                    else
                                    {
                                        this.boy.oc.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(82159) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(82163) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(82167) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(82171) != 0);
                                    }
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67216)) || A.RTB.AB(this.boz, A.VO.AB(9899)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(82175);
                                    this.boy.CurrentBalance = A.WO.AB(82179);
                                    if ((int)this.boy.player == A.WO.AB(82183))
                                    {
                                        this.boy.nz.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(82187) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(82191) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(82195) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(82199) != 0);
                                    }
                                    else
                                    {
                                        this.boy.od.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(82203) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(82207) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(82211) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(82215) != 0);
                                    }
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67229)))
                                {
                                    this.boy.CurrentAudioTrack = A.WO.AB(82219);
                                    this.boy.CurrentBalance = A.WO.AB(82223);
                                    if ((int)this.boy.player == A.WO.AB(82227))
                                    {
                                        this.boy.oa.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(82231) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(82235) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(82239) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(82243) != 0);
                                    }
                                    else
                                    {
                                        this.boy.oe.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(82247) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(82251) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(82255) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(82259) != 0);
                                    }
                                }
                                else if (A.RTB.AB(this.boz, A.VO.AB(67242)))
                                {
                                    // The fourth option writes the balance to ob or of. A boz
                                    // matching none of the four options leaves the previous track
                                    // and balance in place.
                                    this.boy.CurrentAudioTrack = A.WO.AB(82263);
                                    this.boy.CurrentBalance = A.WO.AB(82267);
                                    if ((int)this.boy.player == A.WO.AB(82271))
                                    {
                                        this.boy.ob.CurrentBalance = this.boy.CurrentBalance;
                                        if (A.YVB.AB(this.boy.pi.AudioDriver, A.VO.AB(8513)))
                                        {
                                            this.boy.ny.IsPlaying = (A.WO.AB(82275) != 0);
                                        }
                                        this.boy.nz.IsPlaying = (A.WO.AB(82279) != 0);
                                        this.boy.oa.IsPlaying = (A.WO.AB(82283) != 0);
                                        this.boy.ob.IsPlaying = (A.WO.AB(82287) != 0);
                                    }
                                    else
                                    {
                                        this.boy.of.CurrentBalance = this.boy.CurrentBalance;
                                        this.boy.oc.IsPlaying = (A.WO.AB(82291) != 0);
                                        this.boy.od.IsPlaying = (A.WO.AB(82295) != 0);
                                        this.boy.oe.IsPlaying = (A.WO.AB(82299) != 0);
                                        this.boy.of.IsPlaying = (A.WO.AB(82303) != 0);
                                    }
                                }
                                break;
                        }
                    }
                    // When _out is set, it mirrors the count, track and balance. This step runs
                    // whether or not a case matched, so it may receive unchanged earlier values.
                    if (this.boy._out != null)
                    {
                        this.boy._out.AudioTrackCount = this.boy.AudioTrackCount;
                        this.boy._out.AudioTrack = this.boy.CurrentAudioTrack;
                        this.boy._out.Balance = this.boy.CurrentBalance;
                    }
                    // When nh is set, ny is overwritten after the switch, whichever group the
                    // switch wrote to.
                    if (this.boy.nh)
                    {
                        this.boy.ny.IsPlaying = (A.WO.AB(82307) != 0);
                        this.boy.ny.CurrentBalance = A.WO.AB(82311);
                        // This call receives the CurrentAudioTrack chosen above, so it must stay
                        // after the switch.
                        A.EnablePlayerAudioTrack.Run(this.boy, this.boy.CurrentAudioTrack);
                    }
                    // When AudioTrackCount equals the A.WO.AB(82315) value, ny and oc both take
                    // CurrentBalance. Because this runs last, it replaces the balance that the nh
                    // block put on ny.
                    if (this.boy.AudioTrackCount == A.WO.AB(82315))
                    {
                        // The chained assignment stores CurrentBalance in oc first and then passes
                        // the same value on to ny.
                        this.boy.ny.CurrentBalance = (this.boy.oc.CurrentBalance = this.boy.CurrentBalance);
                    }
                }
                finally
                {
                    // The lock is released only if Enter actually acquired it. Exiting a monitor
                    // that is not held would throw SynchronizationLockException.
                    if (lockTaken)
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
            }
        }

        /// <summary>
        /// Carries a target position for owner. Apply either seeks through A.SeekPlayer or stores
        /// the value in owner.Position_2, depending on owner.player.
        /// </summary>
        private sealed class PositionSetter
        {
            /// <summary>
            /// Must be set before Apply. A null owner makes the read of owner.m_Lock throw before
            /// any lock is taken.
            /// </summary>
            public VIPplayer owner;

            /// <summary>
            /// Passed unchanged to A.SeekPlayer.Run or to Position_2; nothing in this class checks
            /// its range or sign.
            /// </summary>
            public long position;

            /// <summary>
            /// Leaves owner null and position 0, so the caller has to assign both fields before
            /// calling Apply.
            /// </summary>
            public PositionSetter()
            {
            }

            /// <summary>
            /// Runs under owner.m_Lock for its whole body, but a seek that is moved to another
            /// thread finishes outside that lock scope.
            /// </summary>
            public void Apply()
            {
                // Same rule as in AudioTrackSwitch: the flag must start false for Monitor.Enter,
                // and it then tells finally whether to exit.
                bool lockTaken = A.WO.AB(82319) != 0;
                object syncRoot = null;
                try
                {
                    Monitor.Enter(syncRoot = this.owner.m_Lock, ref lockTaken);
                    // A matching player value takes the seek path. Any other value only assigns
                    // Position_2.
                    if ((int)this.owner.player == A.WO.AB(82323))
                    {
                        // If the calling thread's apartment state differs from the A.WO.AB(82327)
                        // value, the seek is moved to a new thread instead of running here.
                        if ((int)Thread.CurrentThread.GetApartmentState() != A.WO.AB(82327))
                        {
                            // SeekMediaFoundation is the thread's start method. It reads owner and
                            // position when it runs, not when the thread is created.
                            Thread thread = new Thread(this.SeekMediaFoundation);
                            // SetApartmentState must come before Start, because calling it on a
                            // thread that has already started throws ThreadStateException.
                            thread.SetApartmentState((ApartmentState)A.WO.AB(82331));
                            // The thread is not joined, so Apply returns and releases m_Lock
                            // without waiting for the seek. A new Thread is a foreground thread by
                            // default, so a pending seek keeps the process alive.
                            thread.Start();
                        }
                        else
                        {
                            // Same-apartment path: the seek runs synchronously on the calling
                            // thread while m_Lock is still held.
                            A.SeekPlayer.Run(this.owner, this.position);
                        }
                    }
                    else
                    {
                        // For other player values the position is only assigned to Position_2,
                        // still inside the lock.
                        this.owner.Position_2 = this.position;
                    }
                }
                finally
                {
                    // The lock is released on the object saved in syncRoot, and only when Enter
                    // reported success.
                    if (lockTaken)
                    {
                        Monitor.Exit(syncRoot);
                    }
                }
            }

            /// <summary>
            /// Thread entry used by Apply. It takes no lock of its own, so owner and position are
            /// read without m_Lock held.
            /// </summary>
            public void SeekMediaFoundation()
            {
                A.SeekPlayer.Run(this.owner, this.position);
            }
        }

        /// <summary>
        /// Resizes video from a packed lParam. The two sizes come from masking and shifting its
        /// Int32 value and are passed where VideoResize passes width and height.
        /// </summary>
        private sealed class VideoResizeByLParam
        {
            /// <summary>
            /// Must be set before Apply; both branches dereference it immediately.
            /// </summary>
            public VIPplayer owner;

            /// <summary>
            /// IntPtr.ToInt32 throws OverflowException in a 64-bit process when the value lies
            /// outside the Int32 range, so an oversized lParam fails before any resize.
            /// </summary>
            public IntPtr lParam;

            public VideoResizeByLParam()
            {
            }

            /// <summary>
            /// No lock is taken here, unlike in AudioTrackSwitch and PositionSetter.
            /// </summary>
            public void Apply()
            {
                // The path is chosen by owner.player alone, not by whether pEVRVideoDisplay is set
                // as in VideoResize.
                if ((int)this.owner.player == A.WO.AB(82335))
                {
                    // Both parts are cast to short. In the default unchecked context a cast to
                    // short keeps only the low 16 bits, so for example (short)70000 gives 4464.
                    // The first two rectangle arguments are A.WO.AB values.
                    MFRect dest = A.NewMFRect.Create(A.WO.AB(82339), A.WO.AB(82343), (short)(this.lParam.ToInt32() & A.WO.AB(82347)), (short)(this.lParam.ToInt32() >> A.WO.AB(82351)));
                    // null is passed as the second argument, and only dest carries the new size.
                    int hr = A.SetEvrVideoPosition.Run(this.owner.pEVRVideoDisplay, null, dest);
                    // Returning here stops ResizeElement from also running after the display call.
                    return;
                }
                // Fallback for other player values: the same masked and shifted parts, cut to
                // short, go to ResizeElement.
                int hr2 = this.owner.ResizeElement((short)(this.lParam.ToInt32() & A.WO.AB(82355)), (short)(this.lParam.ToInt32() >> A.WO.AB(82359)));
            }
        }

        /// <summary>
        /// Applies an explicit width and height, using pEVRVideoDisplay when it is set and
        /// ResizeElement otherwise.
        /// </summary>
        private sealed class VideoResize
        {
            public VIPplayer owner;

            /// <summary>
            /// A short, so it ranges from -32768 to 32767. Zero or negative values are passed on
            /// unchanged.
            /// </summary>
            public short width;

            /// <summary>
            /// Same range and handling as width; both are read only inside Apply.
            /// </summary>
            public short height;

            /// <summary>
            /// Leaves owner null and both sizes 0, so the caller must assign them before Apply.
            /// </summary>
            public VideoResize()
            {
            }

            /// <summary>
            /// Takes no lock; the branch depends only on whether owner.pEVRVideoDisplay is null at
            /// the moment of the call.
            /// </summary>
            public void Apply()
            {
                if (this.owner.pEVRVideoDisplay != null)
                {
                    // The rectangle takes two A.WO.AB values first, followed by width and height.
                    MFRect dest = A.NewMFRect.Create(A.WO.AB(82363), A.WO.AB(82367), this.width, this.height);
                    int hr = A.SetEvrVideoPosition.Run(this.owner.pEVRVideoDisplay, null, dest);
                    // Returning here means ResizeElement runs only when no display object is
                    // present.
                    return;
                }
                // Without a display object, the sizes go to ResizeElement in the same order as in
                // VideoResizeByLParam.
                int hr2 = this.owner.ResizeElement(this.width, this.height);
            }
        }
    }
}
