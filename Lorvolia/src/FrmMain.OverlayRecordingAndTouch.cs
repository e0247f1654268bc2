/*
 * Draws text and logo overlays on the capture through videoInterface, and moves the video,
 * observation and image controls between this form, an enlarged window and a touch form. A
 * WinForms timer, created once by StartOverlay or the record-start handler, counts ticks that time
 * the clapperboard text in slot 0 and the hiding of slot 3. On each tick it also redraws the
 * macro-expanded top and bottom text in slots 1 and 2. Record pause, continue and stop handlers
 * pause, resume or reset that timer and its counters. The enlarge and touch paths first move onto
 * the UI thread, then use _isTouchTransitioning to turn away other transitions while controls are
 * being moved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LorvoliaUtils;

using ghDShow;
using velteDor;
using Lorvolia.Properties;

namespace Lorvolia
{
    /// <summary>
    ///     Description of frmMain.
    /// </summary>
    public partial class FrmMain : Form
    {
        #region Overlays
        /// <summary>
        /// Runs on each overlay tick while overlays are enabled. Clapperboard one goes into text
        /// slot 0 on the first tick under its display time. When the elapsed seconds equal that
        /// time exactly, it is replaced by clapperboard two or just removed. Clapperboard two is
        /// removed when the seconds equal the sum of both times. Every clapperboard step needs
        /// _recording.
        /// </summary>
        private void _overlayTimer_Tick(object sender, EventArgs e)
        {
            if (Settings.Default.voEnabled)
            {
                // StopOverlay zeroes both counters, while StartOverlay and the record-start
                // handler zero only _overlayTicks, so observation timing can carry on across
                // starts.
                _overlayTicks++;
                _observationTicks++;

                // Ticks become seconds: the timer runs at 1000 ms when IsZendefen and 500 ms
                // otherwise, so halving gives seconds. For example, 7 ticks at 500 ms is 3.5, so
                // the equality checks below can only match on even ticks.
                double overlayTicksMod = IsZendefen ? _overlayTicks : _overlayTicks / 2.0; // modifier to aid in checking and verifying requests for overlays and their display by seconds
                double observationTicksMod = IsZendefen ? _observationTicks : _observationTicks / 2.0; // modifier to aid in checking and verifying requests for overlays and their display by seconds

                // Clapperboard: Start
                if (Settings.Default.voClapperOneEnabled && !_clapperOneDisplayed && (overlayTicksMod < Settings.Default.voClapperOneDisplaySeconds) && (_recording))
                {
                    // This branch fires only once per recording, because _clapperOneDisplayed
                    // stays true until StopOverlay clears it.
                    var clapperOne = ExpandOverlayHeaderMacros(Settings.Default.voClapperOneText);
                    // The vertical offset shrinks as the text gains lines, so longer clapperboards
                    // still fit on screen.
                    int vOffset = CalculateVOffset(clapperOne);
                    videoInterface.OverlayText(0, clapperOne, VideoOverlayHelper.Alignment.MiddleLeft,
                        VideoOverlayHelper.FontStyle.Normal, GetOverlayFontSize(videoInterface.CaptureHeight(), lines), OverlayTextColour,
                        0, vOffset, Settings.Default.voTextFont, Settings.Default.voTextBorderEnabled);
                    _clapperOneDisplayed = true;
                } else
                    // Clapperboard: Remove/Replace
                    if ((overlayTicksMod == Settings.Default.voClapperOneDisplaySeconds) && (Settings.Default.voClapperOneEnabled) &&
                        !_clapperTwoDisplayed && (_recording))
                {
                    // Reached on the single tick where the seconds equal the first display time.
                    // For example, 10 seconds is tick 20 at 500 ms or tick 10 at 1000 ms.
                    videoInterface.HideText(0);

                    if (Settings.Default.voClapperTwoEnabled)
                    {
                        var clapperTwo = ExpandOverlayHeaderMacros(Settings.Default.voClapperTwoText);
                        int vOffset = CalculateVOffset(clapperTwo);
                        videoInterface.OverlayText(0, clapperTwo, VideoOverlayHelper.Alignment.MiddleLeft,
                            VideoOverlayHelper.FontStyle.Normal, GetOverlayFontSize(videoInterface.CaptureHeight(), lines), OverlayTextColour,
                            0, vOffset, Settings.Default.voTextFont, Settings.Default.voTextBorderEnabled);
                    }
                    
                    _clapperOneDisplayed = true;
                } else 
                    // Clapperboard: End
                    if (overlayTicksMod == Settings.Default.voClapperOneDisplaySeconds +
                    Settings.Default.voClapperTwoDisplaySeconds && Settings.Default.voClapperTwoEnabled && (_recording) && !_clapperTwoDisplayed &&
                    _clapperOneDisplayed)
                {
                    // With display times of 10 and 5, clapperboard two is hidden at 15 seconds,
                    // which is tick 30 at 500 ms. Setting _clapperTwoDisplayed then stops the
                    // clapperboard sequence for the rest of the recording.
                    videoInterface.HideText(0);
                    _clapperTwoDisplayed = true;
                }

                // Observations - Remove
                if (observationTicksMod == Settings.Default.voObservationsDisplaySeconds && _recording && Settings.Default.voObservationsOnSave)
                {
                    // Slot 3 holds the observation text. It is hidden on the one tick whose
                    // seconds equal voObservationsDisplaySeconds, and only when
                    // voObservationsOnSave is set.
                    videoInterface.HideText(3);
                }

                // Top Overlay
                if (Settings.Default.voEnabled && Settings.Default.voTopOverlayEnabled)
                {
                    // Redrawn on every tick so that {Time}, {Distance} and {Video Reference} show
                    // current values. In IsZendefen mode the text sits on the right, otherwise on
                    // the left.
                    videoInterface.OverlayText(1, ExpandOverlay(Settings.Default.voTopOverlayText),
                    IsZendefen ? VideoOverlayHelper.Alignment.MiddleRight : VideoOverlayHelper.Alignment.MiddleLeft,
                        VideoOverlayHelper.FontStyle.Normal, GetOverlayFontSize(videoInterface.CaptureHeight(), lines), OverlayTextColour,
                        0, 0, Settings.Default.voTextFont, Settings.Default.voTextBorderEnabled);
                }

                // Bottom Overlay
                if (Settings.Default.voEnabled && Settings.Default.voBottomOverlayEnabled)
                {
                    // Slot 2 uses the same macros and is always right-aligned, 90 units down from
                    // the top overlay.
                    videoInterface.OverlayText(2, ExpandOverlay(Settings.Default.voBottomOverlayText), VideoOverlayHelper.Alignment.MiddleRight, 
                        VideoOverlayHelper.FontStyle.Normal, GetOverlayFontSize(videoInterface.CaptureHeight(), lines), OverlayTextColour,
                        0, 90, Settings.Default.voTextFont, Settings.Default.voTextBorderEnabled);
                }
            }
        }


        // Replaces all macros: {Date}, {Time} and {Distance} with the actual values
        private string ExpandOverlay(string content)
        {
            // list of other macros we provide
            List<String> macros = new List<string>();
            // Each name is matched only as a literal token in braces. Replace is case-sensitive,
            // so {time} or {DATE} are left untouched.
            macros.Add("Distance");
            macros.Add("Time");
            macros.Add("Date");
            macros.Add("Video Reference");
                       
            foreach (string macro in macros)
            {
                if (macro == "Distance")
                {
                    // The distance is copied from whatever lblMeters currently shows, so it is
                    // only as current as that label.
                    content = content.Replace("{" + macro + "}", lblMeters.Text);
                }
                else if (macro == "Time")
                {
                    // Hours are not padded and the AM/PM marker follows the current culture,
                    // giving text such as 2:05:09 PM.
                    content = content.Replace("{" + macro + "}", DateTime.Now.ToString("h:mm:ss tt"));
                }
                else if (macro == "Date")
                {
                    // The day comes first, with day and month padded to two digits and separated
                    // by dashes.
                    content = content.Replace("{" + macro + "}", DateTime.Now.ToString("dd-MM-yyyy"));
                }
                else if (macro == "Video Reference")
                {
                    content = content.Replace("{" + macro + "}", videoInterface.GetMediaPosition());
                }  
            }

            // The header macros can be nested in the observation macros...
            string res = ExpandOverlayObservationMacros(content, null);
            // Observation macros are expanded first, with null as the second argument. Any header
            // tokens they produce are then filled by this final header pass.
            return ExpandOverlayHeaderMacros(res);
        }


        // We should stop any running overlays
        public void StopOverlay()
        {
            // The timer is null if no overlay or recording has ever started, so it is only stopped
            // when it exists.
            if (_overlayTimer != null)
            {
                _overlayTimer.Stop();
            }
            // Clearing the flags and both counters lets the next recording show its clapperboards
            // from the beginning.
            _clapperOneDisplayed = false;
            _clapperTwoDisplayed = false;
            _overlayTicks = 0;
            _observationTicks = 0;
            // Only clapperboard slot 0, observation slot 3 and logo image 1 are hidden here. Top
            // and bottom text slots 1 and 2 stay on screen.
            videoInterface.HideText(0);
            videoInterface.HideText(3);
            videoInterface.HideImage(1);
        }

        // Calculate an offset to fit the text on the screen
        private int CalculateVOffset(string content)
        {
            // Determine how many lines is on the video
            var lineCount = content.Split('\n').Length;
            // One or two lines keep 45. Three or four lines give 35, five or six give 25, and
            // anything above six gives 20. For example, "A\nB\nC" splits into 3 parts and gets 35.
            int vOffset = 45;

            if ((lineCount == 3) || (lineCount == 4))
            {
                vOffset = 35;
            } else if ((lineCount == 5) || (lineCount == 6))
            {
                vOffset = 25;
            }
            else if (lineCount > 6)
            {
                vOffset = 20;
            }

            return vOffset;
        }

        // Gets the default font size for the overlay
        private int GetOverlayFontSize(int height = 480, int lines = 10)
        {
            // -1 means not yet computed. The size is worked out once and reused until StartOverlay
            // resets it, so a later change in capture height only takes effect after that reset.
            if (_overlayFontSize == -1)
            {
                // height and lines are ints, so the division truncates before the value becomes a
                // double. For example, 500/11 gives 45, not 45.45. For 480/10 = 48 at 96 dpi, the
                // size is 48*72/96 = 36 points.
                double factor = Math.Abs(height) / lines;
                // The Graphics object is needed only to read this form's vertical DPI, and it is
                // disposed right after.
                Graphics graph = CreateGraphics();
                double sz = (factor * 72) / graph.DpiY;
                graph.Dispose();

                // The cast truncates, so 37.9 becomes 37.
                _overlayFontSize = (int)sz;
            }

            return _overlayFontSize;
        }

        // We should set the default overlay text colour 
        private System.Drawing.Color? OverlayTextColour
        {
            get
            {
                // Built once from settings and cached. StartOverlay sets it back to null so that
                // changed settings apply on the next start.
                if (_overlayTextColour == null)
                {
                    // Alpha comes from voTextOpacity and only the RGB parts come from
                    // voTextColour, so the setting colour's own alpha is ignored.
                    _overlayTextColour = Color.FromArgb(
                        Settings.Default.voTextOpacity,
                        Settings.Default.voTextColour.R,
                        Settings.Default.voTextColour.G,
                        Settings.Default.voTextColour.B);
                }

                return _overlayTextColour;
            }
        }

        // Start the overlay on the current video.
        // These will be shown for a specified length of time and then removed.
        public void StartOverlay()
        {
            // Does nothing while recording, because the record handlers own the timer during that
            // time.
            if (!_recording)
            {
                // force reset of the default values
                _overlayTextColour = null;
                _overlayFontSize = -1;

                // display the overlays we need to
                if (Settings.Default.voEnabled)
                {
                    if (Settings.Default.voTopOverlayEnabled || Settings.Default.voBottomOverlayEnabled)
                    {
                        // The timer and its Tick subscription are created only once and then
                        // reused, so Tick is never subscribed twice by this path.
                        if(_overlayTimer == null)
                        {
                            _overlayTimer = new Timer();
                            // The interval is fixed when the timer is created, so a later change
                            // to IsZendefen does not alter it. The tick-to-seconds conversion
                            // reads IsZendefen on every tick.
                            _overlayTimer.Interval = IsZendefen ? 1000 : 500;
                            _overlayTimer.Tick += new EventHandler(_overlayTimer_Tick);
                        }
                        
                        // Only the overlay counter is zeroed here, not the observation counter.
                        _overlayTicks = 0;
                        // The timer starts only when the top or bottom overlay is enabled.
                        // Clapperboard settings alone do not start it here.
                        _overlayTimer.Start();
                    }
                }

                // image overlay
                if (Settings.Default.voEnabled && Settings.Default.voIncludeLogo)
                {
                    // The logo is read from a fixed file name in DataPath. If the file is missing,
                    // the logo is skipped without any message.
                    var imageFile = Path.Combine(DataPath, "overlay-logo.png");
                    if (File.Exists(imageFile))
                    {
                        // Scale the logo properly for the screen
                        using (var logo = Image.FromFile(imageFile))
                        {
                            // The image is opened only to read its size and is disposed by the
                            // using block; the overlay call receives the path. It is fitted inside
                            // one eighth of the capture, so a 640x480 capture gives an 80x60 box.
                            var newSize = ImageUtil.CalculateResizeToFit(logo.Size, new Size(videoInterface.CaptureWidth() / 8, videoInterface.CaptureHeight() / 8));
                            videoInterface.OverlayImage(1, imageFile, 0, 0, Settings.Default.voLogoAlpha, newSize); 
                        }
                    }
                }
            }
        }

        // We should stop any running overlays - only if the video is finished
        private void _uCtrlVideo1_RecordStop()
        {
            // _recording is cleared first, so StartOverlay, which exits while recording, can run
            // again after the stop.
            _recording = false;
            StopOverlay();
        }

        // We should pause the overlay
        private void _uCtrlVideo1_RecordPause()
        {
            // Only the timer stops. The tick counters keep their values, so clapperboard timing
            // picks up where it left off when recording continues.
            if (_overlayTimer != null)
            {
                _overlayTimer.Stop();
            }
        }

        // Continue the overlay
        private void _uCtrlVideo1_RecordContinue()
        {
            if (_overlayTimer != null)
            {
                _overlayTimer.Start();
            }
        }

        // Play the overlays if required
        private void _uCtrlVideo1_RecordStart()
        {
            // Only the first record start with overlays enabled creates or starts the timer.
            // Setting _recording then makes StartOverlay exit until RecordStop clears it.
            if (Settings.Default.voEnabled && !_recording)
            {
                if (_overlayTimer == null)
                {
                    _overlayTimer = new Timer();
                    _overlayTimer.Interval = IsZendefen ? 1000 : 500;
                    _overlayTimer.Tick += new EventHandler(_overlayTimer_Tick);
                }

                // start new timer
                _recording = true;
                // Resetting the overlay counter times the clapperboards from the moment recording
                // starts.
                _overlayTicks = 0;
                _overlayTimer.Start();
            }
            
            // The top and bottom overlay stay for the whole session 

            // Top Overlay
            if (Settings.Default.voEnabled && Settings.Default.voTopOverlayEnabled && !_recording)
            {
                videoInterface.OverlayText(1, ExpandOverlay(Settings.Default.voTopOverlayText), IsZendefen ? VideoOverlayHelper.Alignment.MiddleRight : VideoOverlayHelper.Alignment.MiddleLeft,
                    VideoOverlayHelper.FontStyle.Normal, GetOverlayFontSize(videoInterface.CaptureHeight(), lines), OverlayTextColour,
                    0, 0, "Arial Black", false);
            }

            // Bottom Overlay
            if (Settings.Default.voEnabled && Settings.Default.voBottomOverlayEnabled && !_recording)
            {
                videoInterface.OverlayText(2, ExpandOverlay(Settings.Default.voBottomOverlayText), VideoOverlayHelper.Alignment.MiddleRight,
                    VideoOverlayHelper.FontStyle.Normal, GetOverlayFontSize(videoInterface.CaptureHeight(), lines), OverlayTextColour,
                    0, 90, "Arial Black", false);
            }
        }

        // Setup the video overlays
        private void videoOverlayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check if we can currently change the media (not recording)
            // if we can't alert user and return.
            if (videoInterface.Active)
            {
                // Settings cannot change while the video interface is active. The method returns
                // before anything is stopped or released.
                MessageBox.Show("You cannot change overlay settings whilst recording.");
                return;
            }

            // Need to perform operation so stop (just in case)
            StopOverlay();

            // Stop the media
            videoInterface.CaptureRelease();

            // Create the form and show it - then once it closes we restart the video and update the overlay regardless if the settings have changed.
            FrmVideoOverlay frm = new FrmVideoOverlay(DataPath, this.IsZendefen);
            // The dialog is modal, so the capture stays released until the settings form closes.
            frm.ShowDialog(this);

            videoInterface.RestartCapture();
            videoInterface.RefreshCapture();

            // StartOverlay clears the cached colour and font size, so any settings changed in the
            // dialog are read afresh.
            StartOverlay();
        }
        #endregion

        #region Full VideoSwap

        /// <summary>
        /// Moves the video, observation and image controls into a modal FrmVideoFull and puts them
        /// back once it closes.
        /// </summary>
        private void SpawnVideoWindowEnlarge()
        {
            if (this.InvokeRequired)
            {
                LogDebug("Invoking SpawnVideoWindowEnlarge on UI thread.");
                // Invoke blocks the calling thread until the UI thread has finished the re-entered
                // call.
                this.Invoke(new Action(() => SpawnVideoWindowEnlarge()));
                return;
            }
            LogInfo("Spawning video window enlargement.");

            // Ensure the video control is currently on FrmMain
            if (Controls.Contains(_uCtrlVideo1))
            {
                // The check above keeps the enlarged window from opening when the video control is
                // already hosted elsewhere.
                LogDebug("Saving current control positions and sizes.");
                // Save current positions and sizes
                _obsTabsLocation = _tabsObs.Location;
                _obsTabsSize = _tabsObs.Size;

                _grpImageLocation = _grpImage.Location;
                _grpImageSize = _grpImage.Size;
                _videoLocation = _uCtrlVideo1.Location;
                _videoSize = _uCtrlVideo1.Size;

                // The locations and sizes saved above are the values _frmVideoFull_FormClosing
                // writes back.
                _frmVideoFull = new FrmVideoFull(this);
                _frmVideoFull.AddVideoSurface(_uCtrlVideo1);
                _frmVideoFull.AddObservations(_tabsObs);
                _frmVideoFull.AddImageCapture(_grpImage);

                _frmVideoFull.ShowInTaskbar = true;
                // ShowDialog blocks here until the enlarged window closes. The controls come back
                // after it has closed: moved while it closes, Mono lays them out in it once more.
                _frmVideoFull.ShowDialog();
                // Called directly with null event arguments. The handler only passes e along when
                // it re-invokes itself, so null is never read.
                _frmVideoFull_FormClosing(_frmVideoFull, null);
                LogInfo("Video window enlargement spawned successfully.");
            }
            else
            {
                LogWarning("Attempted to spawn video window enlargement, but controls are not present.");
            }
        }


        /// <summary>
        /// Puts the video control back on this form and the observation and image controls back
        /// into _pnlObservations, then restores their saved locations and sizes.
        /// </summary>
        private void _frmVideoFull_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.InvokeRequired)
            {
                LogDebug("Invoking _frmVideoFull_FormClosing on UI thread.");
                this.Invoke(new MethodInvoker(() => _frmVideoFull_FormClosing(sender, e)));
                return;
            }
            LogInfo("Handling video full form closing.");
            // While this flag is set, SpawnVideoWindow, ShowTouchImage and ShowTouchVideo return
            // early.
            _isTouchTransitioning = true;

            // Give focus back to this form
            _uCtrlVideo1.Dock = DockStyle.None;
            // Docking is turned off first; otherwise the saved location and size would be
            // overridden by fill docking.
            Controls.Add(_uCtrlVideo1);
            // Back to its place and size, with the maximum size capping any later resizing.
            _uCtrlVideo1.Location = _videoLocation;
            _uCtrlVideo1.Size = _videoSize;
            _uCtrlVideo1.MaximumSize = new Size(700, 760);
            // Detaching is allowed again once the video is back in its normal place.
            _uCtrlVideo1.DetachEnabled = true;
            _uCtrlVideo1.BringToFront();

            // Only the observation and image restore is inside the try. An exception from the
            // video-control steps above goes to the caller and leaves the flag set.
            try
            {
                LogDebug("Restoring observations and image controls.");
                // Undocked before they return, or the panel lays them out filled again.
                _tabsObs.Dock = DockStyle.None;
                _grpImage.Dock = DockStyle.None;
                _pnlObservations.Controls.Add(this._tabsObs);
                _pnlObservations.Controls.Add(this._grpImage);

                _tabsObs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                _tabsObs.Size = _obsTabsSize;
                _tabsObs.Location = _obsTabsLocation;

                _grpImage.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                _grpImage.Size = _grpImageSize;
                _grpImage.Location = _grpImageLocation;
                _grpImage.BringToFront();
                LogInfo("Controls restored successfully.");
            }
            catch (Exception ex)
            {
                LogError("Error restoring controls: " + ex.Message);
                MessageBox.Show(ex.Message);
            }
            finally{
                // Cleared even after an error, so later transitions are not blocked.
                _isTouchTransitioning = false;
            }

        }


        /// <summary>
        /// Releases the current video surface and replaces videoInterface with a new LargeVideo
        /// hosted, along with the observation and header controls, on a modeless FrmTouch.
        /// </summary>
        private void SpawnVideoWindow()
        {
            if (this.InvokeRequired)
            {
                LogDebug("Invoking SpawnVideoWindow on UI thread.");
                this.Invoke(new Action(() => SpawnVideoWindow()));
                return;
            }

            if (_isTouchTransitioning)
            {
                LogWarning("UI transition is already in progress, cannot spawn video window.");
                return;
            }

            _isTouchTransitioning = true;
            LogDebug("_isTouchTransitioning set to true in SpawnVideoWindow.");

            try
            {   
                // Detach may have been selected prior to start recording
                if (videoInterface.Active)
                {
                    // Returning here still runs the finally block, which clears the flag.
                    // DetachEnabled is set back so the user can choose detach again later.
                    MessageBox.Show("You cannot switch to touch until (playback/capture/save-discard) has been completed.");
                    videoInterface.DetachEnabled = true;
                    return;
                }

                // Stop the overlays first.
                StopOverlay();
                // DoEvents lets queued UI messages be processed between the overlay stop, the
                // releases and the new control's creation.
                Application.DoEvents();
                LogDebug("Releasing video resources.");
                // All three sources are released before the interface object is replaced.
                videoInterface.CaptureRelease();
                videoInterface.VideoRelease();
                videoInterface.VlcRelease();
                Application.DoEvents();
                LargeVideo lv = new LargeVideo()
                {
                    IsZendefen = IsZendefen
                };

                // Layout and refresh run before the sizes are read, so the saved values reflect
                // the current layout.
                _lvObservations.PerformLayout();
                _lvObservations.Refresh();
                Application.DoEvents();

                _lvObservationsSize = _lvObservations.Size;
                _lvObservationsLocation = _lvObservations.Location;
                _grpImageSize = _grpImage.Size;
                _grpImageLocation = _grpImage.Location;
                LogDebug($"Saving _lvObservations size: {_lvObservationsSize}, location: {_lvObservationsLocation}");
                LogDebug($"Saving _grpImage size: {_grpImageSize}, location: {_grpImageLocation}");
                _lvxHeadersSize = _lvxHeaders.Size;
                _lvxHeadersLocation = _lvxHeaders.Location;
                
                // Clean up the video frame
                DetachVideoEventHandlers(videoInterface);
                Application.DoEvents();
                
                // Attach events now that the original video UI is in the right state for this
                AttachVideoEventHandlers(lv);
                // Handlers are detached from the old surface before they are attached to lv, so
                // record and capture events reach this form only from the new surface. VidAttach
                // is wired only here, not in AttachVideoEventHandlers.
                lv.VidAttach += uCtrlVideo1_VidAttach;

                // Set the new Video surface to this large video control
                videoInterface = lv;

                // Setting Owner keeps the touch form above this form and makes it minimise with
                // it.
                _frmTouch = new FrmTouch(this);
                _frmTouch.Owner = this;
                _frmTouch.AddVideoSurface(lv);
                _frmTouch.AddObservations(_lvObservations);
                _frmTouch.AddHeaders(_lvxHeaders);
                Application.DoEvents();

                IsTouchUI = true;
                if (ProjectIsLoaded)
                {
                    // The project descriptions are passed to the touch form only when a project is
                    // loaded.
                    _frmTouch.DisplayTextPrimary = _primaryDescription;
                    _frmTouch.DisplayTextSecondary = _secondaryDescription;
                }

                // Hiding the touch form starts the return path through CloseTouchStart.
                _frmTouch.VisibleChanged += _frmTouch_VisibleChanged;
                LogInfo("Displaying touch UI.");
                Application.DoEvents();
                // Show is modeless, so the finally block runs right away and clears the flag while
                // the touch form stays open.
                _frmTouch.Show();
            }
            catch (Exception ex)
            {
                // The error is only logged, not rethrown. The state changed before the failure is
                // kept.
                LogError("Error in SpawnVideoWindow: " + ex.Message);
            }
            finally
            {
                _isTouchTransitioning = false;
                LogDebug("_isTouchTransitioning set to false in SpawnVideoWindow (finally).");
            }
        }


        // Take care of disposing the video user control properly.
        private void _frmTouch_VisibleChanged(object sender, EventArgs e)
        {
            LogInfo("_frmTouch visibility changed.");
            // Only hiding starts the close path. Becoming visible just logs.
            if (!_frmTouch.Visible)
            {
                LogDebug("Touch UI has been closed, initiating CloseTouchStart.");
                this.CloseTouchStart();
            }
        }

        private void CloseTouchStart()
        {
            if (this.InvokeRequired)
            {
                LogDebug("Invoking CloseTouchStart on UI thread.");
                this.Invoke(new Action(() => CloseTouchStart()));
                return;
            }

            // VisibleChanged can fire more than once. This flag makes repeat calls return until
            // RunWorkerCompleted clears it.
            if (_isClosingTouch)
            {
                LogWarning("CloseTouchStart is already in progress, skipping additional calls.");
                return;
            }

            LogInfo("Starting CloseTouch process.");
            _isClosingTouch = true;
            _isTouchTransitioning = true;
            LogDebug("_isTouchTransitioning set to true at the start of CloseTouch.");

            _fb = new FrmBusy("Switching to Full UI", "Please wait - Initialising.\n", true, true);
            Application.DoEvents();
            this.TopMost = true;
            // The worker starts before ShowDialog because the modal busy form blocks this method
            // until it closes.
            backgroundWorker3.RunWorkerAsync();
            _fb.ShowDialog();
        }

        /// <summary>
        /// Runs on a thread-pool thread. GetResult blocks until CloseTouchAsync finishes and
        /// rethrows its exception unwrapped, and BackgroundWorker then passes that exception to
        /// RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            // Run the initialization logic on the worker thread and wait for it to finish
            CloseTouchAsync().GetAwaiter().GetResult();

            // Do not set _isTouchTransitioning = false; here.
        }


        /// <summary>
        /// Raised on the thread that started the worker, which is the UI thread here. Both flags
        /// are cleared whether or not DoWork threw, and e.Error is not read.
        /// </summary>
        private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LogDebug("Background worker for CloseTouch has completed.");
            _isTouchTransitioning = false;
            _isClosingTouch = false;
        }

        /// <summary>
        /// The parameter hides the videoInterface field, so the handlers go onto the argument. Each
        /// call adds another subscription, so every attach must be matched by a detach or each
        /// event is handled twice.
        /// </summary>
        private void AttachVideoEventHandlers(IVideo videoInterface)
        {
            LogDebug("Attaching video event handlers.");
            videoInterface.CapCapable += new CaptureCapable(uCtrlVideo1_CapCapable);
            videoInterface.VidDelete += new VideoDeleting(uCtrlVideo1_VidDelete);
            videoInterface.VidChange += new VideoChanging(uCtrlVideo1_VidChange);
            videoInterface.CaptureComplete += new FrameCaptureComplete(uCtrlVideo1_CaptureComplete);
            videoInterface.DetachVideo += new Detach(uCtrlVideo1_DetachVideo);
            videoInterface.VideoPathChanged += new velteDor.SomeFunctionDelegate(uCtrlVideo1_VideoPathChanged);
            videoInterface.RecordStart += new velteDor.RecordingStart(_uCtrlVideo1_RecordStart);
            videoInterface.RecordPause += new velteDor.RecordingPause(_uCtrlVideo1_RecordPause);
            videoInterface.RecordStop += new velteDor.RecordingStop(_uCtrlVideo1_RecordStop);
            videoInterface.RecordContinue += new velteDor.RecordContinue(_uCtrlVideo1_RecordContinue);
        }
        /// <summary>
        /// Removing with new delegate instances works because delegates compare equal by target and
        /// method. Each line removes one matching subscription.
        /// </summary>
        private void DetachVideoEventHandlers(IVideo videoInterface)
        {
            LogDebug("Detaching video event handlers.");
            videoInterface.CapCapable -= new CaptureCapable(uCtrlVideo1_CapCapable);
            videoInterface.VidDelete -= new VideoDeleting(uCtrlVideo1_VidDelete);
            videoInterface.VidChange -= new VideoChanging(uCtrlVideo1_VidChange);
            videoInterface.CaptureComplete -= new FrameCaptureComplete(uCtrlVideo1_CaptureComplete);
            videoInterface.DetachVideo -= new Detach(uCtrlVideo1_DetachVideo);
            videoInterface.VideoPathChanged -= new velteDor.SomeFunctionDelegate(uCtrlVideo1_VideoPathChanged);
            videoInterface.RecordStart -= new velteDor.RecordingStart(_uCtrlVideo1_RecordStart);
            videoInterface.RecordPause -= new velteDor.RecordingPause(_uCtrlVideo1_RecordPause);
            videoInterface.RecordStop -= new velteDor.RecordingStop(_uCtrlVideo1_RecordStop);
            videoInterface.RecordContinue -= new velteDor.RecordContinue(_uCtrlVideo1_RecordContinue);
        }

        /// <summary>
        /// When isTouch is true, this shows a busy form while backgroundWorker2 runs the touch
        /// switch; otherwise it opens the enlarged window.
        /// </summary>
        private void uCtrlVideo1_DetachVideo(bool isTouch)
        {
            if (this.InvokeRequired)
            {
                LogDebug("Invoking uCtrlVideo1_DetachVideo on UI thread.");
                this.Invoke(new Action(() => uCtrlVideo1_DetachVideo(isTouch)));
                return;
            }
            try
            {
                LogInfo($"Detach video requested. IsTouch: {isTouch}");
                if (isTouch)
                {
                    LogInfo("Switching to Touch UI.");
                    _fb = new FrmBusy("Switching to Touch UI", "Please wait - Initialising.\n", true, true);

                    // A worker that is already busy is not started again, but the busy form is
                    // still shown.
                    if (!backgroundWorker2.IsBusy)
                    {
                        backgroundWorker2.RunWorkerAsync();
                        LogDebug("Background worker started for touch transition.");
                    }
                    // This modal call blocks here until the busy form is closed.
                    _fb.ShowDialog();
                }
                else
                {
                    LogInfo("Switching to enlarged video window.");
                    SpawnVideoWindowEnlarge();
                }
            }
            catch (Exception ex)
            {
                LogError("Error during video detach: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the image panel on the touch form. The method group is cast to Action because
        /// Invoke takes a Delegate.
        /// </summary>
        public void ShowTouchImage()
        {
            if (this.InvokeRequired)
            {
                LogDebug("Invoking ShowTouchImage on UI thread.");
                this.Invoke((Action)ShowTouchImage);
                return;
            }

            if (_isTouchTransitioning)
            {
                LogWarning("UI transition is already in progress, cannot show touch image.");
                return;
            }

            try
            {
                // Both conditions are needed: SpawnVideoWindow sets IsTouchUI and creates
                // _frmTouch.
                if (IsTouchUI && _frmTouch != null)
                {
                    LogInfo("Displaying image panel on the Touch UI.");
                    _frmTouch.ShowImagePanel();
                }
                else
                {
                    LogWarning("Cannot show image panel, Touch UI is not active.");
                }
            }
            catch (Exception ex)
            {
                LogError("Error in ShowTouchImage: " + ex.Message);
            }
        }

        /// <summary>
        /// Uses the same thread, transition and touch-state guards as ShowTouchImage, but switches
        /// the touch form to its video panel.
        /// </summary>
        public void ShowTouchVideo()
        {
            if (this.InvokeRequired)
            {
                LogDebug("Invoking ShowTouchVideo on UI thread.");
                this.Invoke((Action)ShowTouchVideo);
                return;
            }
            
            if (_isTouchTransitioning)
            {
                LogWarning("UI transition is already in progress, cannot show touch video.");
                return;
            }

            try
            {
                if (IsTouchUI && _frmTouch != null)
                {
                    LogInfo("Displaying video panel on the Touch UI.");
                    _frmTouch.ShowVideoPanel();
                }
                else
                {
                    LogWarning("Cannot show video panel, Touch UI is not active.");
                }
            }
            catch (Exception ex)
            {
                LogError("Error in ShowTouchVideo: " + ex.Message);
            }
        }
        #endregion

        private void importXMLProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a loaded project the menu item does nothing and gives no message.
            if (!ProjectIsLoaded)
                return;

            // Prompt and import an XML file.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Select XML File";
            dlg.InitialDirectory = "";
            // The text before the bar is what the user sees. The part after it lists the patterns,
            // separated by semicolons.
            dlg.Filter = "XML Files(*.xml; *.mscc5)|*.xml; *.mscc5;";
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Only OK imports the file; cancelling leaves the project unchanged.
                ImportXML(dlg.FileName);
            }
        }
    }
}
