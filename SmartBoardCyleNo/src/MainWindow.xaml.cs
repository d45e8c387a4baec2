/*
 * Runs the smart-board client's main window. It starts the socket and HTTP listeners through
 * Initializer.Init, moves their incoming commands onto the UI thread, and switches which user
 * control is shown inside userControlParentPanel. Joining a class looks up the teacher's active
 * classes by code and posts a join request to the teacher's address. On a "Success" reply it
 * stores the session in the SystemManager singleton and starts a 10-second heartbeat timer.
 * CloseSession is the common exit path for the end-class command, heartbeat failure, the
 * end-session button and window close; it clears that singleton state and returns the view to join
 * class.
 */
namespace SmartBoardCyleNo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;
    using SmartBoardCyleNo.Common;
    using SmartBoardCyleNo.Usercontrol;
    using EvveRel;
    using System.Windows.Interop;
    using ZALVALIN.SolveNex.Utils;
    using SolveNex.Constants;
    using SolveNex.Models;
    using SmartBoardCyleNo.Util;
    using System.Net.Sockets;
    using System.Net;
    using ZALVALIN.CyleNoUtils;
    using ZALVALIN.CyleNoUtils.Utils;
    using System.Reflection;
    using SmartBoardCyleNo.Util.SmartBoardSocketUtil;
    using System.Windows.Media.Animation;
    using ZALVALIN.CyleNoUtils.Utils.Power;
    using System.Timers;
    using SmartBoardCyleNo.Util.SmartBoardClientHttpListener;
    using Microsoft.Win32;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Tray icon shown only while the window is minimized; its image switches between the off
        /// and on icons as a session ends or starts, and the previous Icon is disposed each time.
        /// </summary>
        private NotifyIcon notifyIcon;
        /// <summary>
        /// Menu button matching the control currently shown; toggleButton_Unchecked uses it to keep
        /// the active button from being unchecked.
        /// </summary>
        private ToggleButton selectedToggleButton;
        /// <summary>
        /// Type last passed to changedUCControl; joinClass reads it to refresh the join view only
        /// when that view is the one showing.
        /// </summary>
        private UCType selectedUCType;
        private UCToastMessage toastMessage;
        private string oldContentId = string.Empty;
        /// <summary>
        /// Last connection string received with startRdpViewer; setUCValue hands it to the
        /// screen-sharing control, and an empty value is what stopRdpViewer passes on.
        /// </summary>
        private string rdpConnectionString = string.Empty;

        public MainWindow()
        {
            // Any exception that escapes a UI-thread handler is logged and the process then ends
            // with exit code 0, so no handler here can count on the app surviving an error.
            Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
            // Single instance check
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // The comparison is by process name, so any running process with the same
                // executable name counts as another instance, and this one asks the application to
                // shut down.
                System.Windows.Application.Current.Shutdown();
            }
            this.InitializeComponent();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon();
            // Starts with the off icon because no session exists yet; the relative path is
            // resolved against the process's working directory.
            this.notifyIcon.Icon = new Icon("Assets/off.ico");
            this.notifyIcon.MouseClick += new MouseEventHandler(notifyIcon_MouseClick);
            // Stays hidden until Window_StateChanged sees the window minimized.
            this.notifyIcon.Visible = false;
            this.StateChanged += Window_StateChanged;
            this.Closing += Window_Closing;
            this.Closed += MainWindow_Closed;
            this.classCodeToggleButton.IsChecked = true;

            // Both handlers below are registered here, so socket and HTTP messages reach this
            // window on the listeners' threads; that is why every UI change in them goes through
            // Dispatcher.Invoke.
            Initializer.Init(MainWindow_SocketMessageEvent, MainWindow_HttpMessageEvent);

            // Version.ToString gives all four parts, for example 1.2.0.0.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            this.versionTextBlock.Text = version.ToString();
        }

        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.LogError(e.Exception, "Oops Something Wrong:-( Unhandled runtime exception occured!");
            // Environment.Exit ends the process at once, so MainWindow_Closed and its CloseSession
            // call do not run on this path.
            Environment.Exit(0);
        }

        #region Socket

        /// <summary>
        /// Smartboard socket message handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MainWindow_SocketMessageEvent(object sender, SocketMessageEventArgs e)
        {
            // Dispatches on the exact, case-sensitive message type, and unknown types are ignored.
            // Dispatcher.Invoke is synchronous, so the listener thread waits until the view switch
            // finishes.
            if (e.MessageType == "sendimagetosmartboard")
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.IMAGEVIEW, e.Args);
                }));
            }
            else if (e.MessageType == "openeventonsmartboard")
            {
                // Events and widgets both open in the web view; setUCValue turns Args into its
                // string form for UCWebView.
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.WEBVIEW, e.Args);
                }));
            }
            else if (e.MessageType == "openwidgetonsmartboard")
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.WEBVIEW, e.Args);
                }));
            }
            else if (e.MessageType == "startRdpViewer")
            {
                // Stored before switching because setUCValue ignores Args for SCREENSHARING and
                // reads this field instead; the cast throws if Args is not a string.
                this.rdpConnectionString = (string)e.Args;
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.SCREENSHARING, e.Args);
                }));
            }
            else if (e.MessageType == "stopRdpViewer")
            {
                // Clearing the field is what stops the viewer: the empty argument below is
                // ignored, and setUCValue supplies the now-empty rdpConnectionString.
                this.rdpConnectionString = string.Empty;
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.SCREENSHARING, string.Empty);
                }));
            }
            else if (e.MessageType == "endclass")
            {
                // Called without Invoke because CloseSession makes its own dispatcher call for its
                // UI work.
                CloseSession();
            }
        }

        /// <summary>
        /// Http message handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MainWindow_HttpMessageEvent(object sender, HttpMessageEventArgs e)
        {
            // Handles a subset of the socket commands; there is no start-viewer or image message
            // here, so screen sharing can only begin through the socket path.
            if (e.MessageType == "openwidgetonsmartboard")
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.WEBVIEW, e.Args);
                }));
            }
            else if (e.MessageType == "stopRdpViewer")
            {
                // As in the socket branch, the field rather than the argument carries the empty
                // value to the screen-sharing control.
                this.rdpConnectionString = string.Empty;
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.SCREENSHARING, string.Empty);
                }));
            }
            else if (e.MessageType == "endclass")
            {
                CloseSession();
            }
            else if (e.MessageType == "launchurlonsmartboard")
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    this.changedUCControl(UCType.WEBVIEW, e.Args);
                }));
                // After the URL is loaded, the process's main window is brought to the foreground
                // so the page is visible even if another app had focus.
                UISwitcher.SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
            }
        }

        #endregion

        #region UI Manipulation

        /// <summary>
        /// Join class event handler. Needs to join class by using classcode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sessionCode"></param>
        private void joinClassPanel_JoinClass(object sender, string sessionCode)
        {
            try
            {
                // Builds this board's status record, finds the active class whose ClassCode equals
                // the entered code, and posts smartboardjoinclass to the teacher. Only a "Success"
                // body commits the session and starts the heartbeat. Any exception, including a
                // failed request or address parse, shows the teacher-unreachable toast.
                SystemManager systemManager = SystemManager.GetInstance();
                // Set SmartBoard status
                SolveNex.Models.SmartBoard smartBoard = new SolveNex.Models.SmartBoard();
                smartBoard.IPAddress = systemManager.OwnIPAddress;
                smartBoard.IsActive = true;
                smartBoard.ReqTime = DateTime.UtcNow;

                // Stored before the join is confirmed; the heartbeat later resends this same
                // instance and changes only its ReqTime.
                systemManager.smartboard = smartBoard;
                // Get class information
                List<ClassroomSession> activeClasses = Common.SessionManager.GetActiveClassesFromTeacher(sessionCode);
                // Replaced only when a returned class has an equal ClassCode below.
                ClassroomSession classroomSession = new ClassroomSession();
                // If you can't match the class code
                if (activeClasses.Count == 0)
                {
                    toastMessage = new UCToastMessage(new MessageDetail(SBMessageConstants.COURSES_NOT_FOUND, MessageType.FAILD), userControlParentPanel);
                    // Re-shows the join view, which takes classinfo from SystemManager rather than
                    // this null argument.
                    changedUCControl(UCType.JOIN_CLASS, null);
                    return;
                }
                // If you can match the class code, then, selecting the course that matches with session code
                foreach (ClassroomSession _classroomSession in activeClasses)
                {
                    // Exact, case-sensitive match; the first match wins.
                    if (sessionCode == _classroomSession.ClassCode)
                    {
                        classroomSession = _classroomSession;
                        systemManager.Classroom = _classroomSession.Name;
                        // IPAddress.Parse throws on a malformed address, which lands in the outer
                        // catch as the unreachable-teacher toast.
                        systemManager.TeacherIp = IPAddress.Parse(_classroomSession.TeacherIpAddress);
                        Logger.Log("TeacherIp is :" + systemManager.TeacherIp.ToString());
                        break;
                    }
                }
                // If an answer comes from the teacher, the class enters the classroom

                string json = JsonUtil.SerializeObject(new SmartBoardLesson() { SmartBoard = smartBoard, SessionCode = sessionCode }, false);
                byte[] responseByte = HttpConnectionUtil.RequestData(systemManager.TeacherIp.ToString(), CommunicationConstants.PORT_CLIENT_LISTENER, "smartboardjoinclass", json, classroomSession.SessionToken);

                // The body is decoded as UTF-8 and must equal Success exactly; any other text
                // leaves the board unjoined and shows no toast.
                if (Encoding.UTF8.GetString(responseByte) == "Success")
                {
                    // Session fields are set only after acceptance; timer_Elapsed and the close
                    // paths treat a null classinfo as no session.
                    systemManager.classinfo = classroomSession;
                    systemManager.SessionToken = classroomSession.SessionToken;
                    systemManager.SessionCode = sessionCode;

                    // Heartbeat start
                    System.Timers.Timer aTimer = new System.Timers.Timer(10000);
                    // Hook up the Elapsed event for the timer.
                    aTimer.Elapsed += timer_Elapsed;
                    // Interval 10000 ms, and Elapsed fires on thread-pool threads. The timer is
                    // kept in SystemManager so CloseSession can stop it.
                    aTimer.Start();
                    systemManager.HeartbeatTimer = aTimer;

                    // Switches the tray icon to on and refreshes the join view so it shows the
                    // joined class.
                    joinClass();
                    toastMessage = new UCToastMessage(new MessageDetail(SBMessageConstants.CONNECTION_HAS_BEEN_ESTABLISHED, MessageType.INFORMATION), userControlParentPanel);
                    // Marks the session active in the current user's registry; CloseSession writes
                    // False to the same value.
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\QUANETO", "IsActiveSession", "True");

                    try
                    {
                        // A failure here is only logged and does not undo the join.
                        PowerManagementModule.ActivateSystemRequiredThread();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex, "The CyleNo powerplan setting didn't start.");
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogError(exc);
                toastMessage = new UCToastMessage(new MessageDetail(SBMessageConstants.TEACHER_CAN_NOT_BE_REACHED, MessageType.FAILD), userControlParentPanel);
            }
        }
        // Heartbeat check

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread, so UI work must go through the dispatcher;
            // CloseSession does that itself, and the toasts below go through it too.
            SystemManager systemManager = SystemManager.GetInstance();
            // A null classinfo means the session was already cleared; CloseSession still runs, and
            // a not-found toast is shown.
            if (systemManager.classinfo == null)
            {
                systemManager.classinfo = null;
                CloseSession();
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                    toastMessage = new UCToastMessage(new MessageDetail(SBMessageConstants.COURSES_NOT_FOUND, MessageType.INFORMATION), userControlParentPanel);
                }));
            }
            else
            {
                try
                {
                    SolveNex.Models.SmartBoard smartBoard = systemManager.smartboard;
                    // Only ReqTime changes per tick; the SmartBoard object stored at join time is
                    // sent again.
                    smartBoard.ReqTime = DateTime.UtcNow;
                    string json = JsonUtil.SerializeObject(new SmartBoardLesson() { SmartBoard = smartBoard, SessionCode = systemManager.SessionCode }, false);
                    byte[] responseByte = HttpConnectionUtil.RequestData(systemManager.TeacherIp.ToString(), CommunicationConstants.PORT_CLIENT_LISTENER, "sendsmartboardstatus", json, systemManager.SessionToken);
                    // A non-Success reply and an exception both count as a miss, and a Success
                    // reply resets the count to 0.
                    if (Encoding.UTF8.GetString(responseByte) != "Success")
                    {
                        systemManager.TryCountForHeartbeat++;
                    }
                    else
                    {
                        systemManager.TryCountForHeartbeat = 0;
                    }
                }
                catch (Exception ex)
                {
                    systemManager.TryCountForHeartbeat++;
                    Logger.LogError(ex);
                }
                finally
                {
                    // Tested in finally so both failure paths reach it. At 10 s per tick the
                    // session ends after six missed heartbeats in a row, about one minute; a
                    // successful reply resets the counter.
                    if (systemManager.TryCountForHeartbeat == 6)
                    {
                        Logger.Log("Teacher cannot be reached, so session will be terminated.");
                        // Reset before closing so a later session starts counting from zero.
                        systemManager.TryCountForHeartbeat = 0;
                        CloseSession();
                        // The toast is posted after CloseSession has already switched the view
                        // back to join class.
                        this.Dispatcher.Invoke(new System.Action(() =>
                        {
                            toastMessage = new UCToastMessage(new MessageDetail(SBMessageConstants.TEACHER_CAN_NOT_BE_REACHED, MessageType.INFORMATION), userControlParentPanel);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Operations if class has been joined.
        /// 1- Update notification icon
        /// 2- If the current control is the join course user control, it will be refreshed
        /// </summary>
        private void joinClass()
        {
            // Invoke lets this run from the listener or timer threads as well as from the UI
            // thread.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                System.Drawing.Icon oldIcon = this.notifyIcon.Icon;
                this.notifyIcon.Icon = new System.Drawing.Icon("Assets/on.ico");
                // The old icon is disposed only after the swap, so the tray never holds a disposed
                // icon.
                oldIcon?.Dispose();

                // Only the join view needs refreshing; other views keep their current content.
                switch (this.selectedUCType)
                {
                    case UCType.JOIN_CLASS:
                        {
                            this.changedUCControl(UCType.JOIN_CLASS, null);
                            break;
                        }
                }
            }));
        }

        /// <summary>
        /// Close class. Session disposed
        /// 1- Session info nulled
        /// 2- User conrol switched to join course
        /// </summary>
        public void CloseSession()
        {
            // Notifies the teacher, clears the shared session state, stops the heartbeat, then
            // does its UI work on the dispatcher; callers include both the UI thread and the timer
            // thread.
            SystemManager systemManager = SystemManager.GetInstance();
            // Send request close session to teacher
            try
            {
                // The returned request is not awaited, so only an exception thrown synchronously,
                // such as from a null TeacherIp, is caught here, and state is cleared either way.
                HttpConnectionUtil.SendRequestAsync(SystemManager.GetInstance().TeacherIp.ToString(), CommunicationConstants.PORT_CLIENT_LISTENER, "smartboardleaveclass", String.Empty, SystemManager.GetInstance().SessionToken);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\QUANETO", "IsActiveSession", "False");
            // Clearing classinfo is what makes later heartbeat ticks and close paths treat the
            // board as idle.
            systemManager.classinfo = null;
            systemManager.SessionCode = null;
            systemManager.TeacherIp = null;
            if (systemManager.HeartbeatTimer != null)
            {
                // Stop prevents further Elapsed calls, but a tick already running can still
                // finish.
                systemManager.HeartbeatTimer.Stop();
            }
            systemManager.HeartbeatTimer = null;
            oldContentId = String.Empty;

            this.Dispatcher.Invoke(new System.Action(() =>
            {
                System.Drawing.Icon oldIcon = this.notifyIcon.Icon;
                this.notifyIcon.Icon = new Icon("Assets/off.ico");
                oldIcon?.Dispose();
                changedUCControl(UCType.JOIN_CLASS, null);
                // Power management is turned off inside the dispatcher call, after the view has
                // returned to join class.
                PowerManagementModule.DisableSystemRequiredThread();
            }));
        }

        #endregion

        #region Toggle Events

        /// <summary>
        /// Changed user controll
        /// </summary>
        /// <param name="ucType">user control type</param>
        /// <param name="value"></param>
        /// <param name="sender"></param>
        private void changedUCControl(UCType ucType, object value, ToggleButton sender = null)
        {
            // Restores a minimized window so that any switch, including one triggered remotely,
            // becomes visible.
            this.WindowState = System.Windows.WindowState.Normal;

            if (sender == null)
            {
                // Remote callers pass no button, so it is found by matching each menu button's Tag
                // to the type.
                sender = this.searchControlToggleButton(ucType);
            }

            // The value is resolved here and again in setUCContainer; for WEBVIEW and IMAGEVIEW
            // the second pass receives the already-converted string.
            object val = this.setUCValue(ucType, value);

            this.selectedToggleButton = sender;
            this.selectedUCType = ucType;

            // Unchecks every other menu button so only the selected one stays on.
            foreach (var childs in this.mainMenuContainer.Children)
            {
                if (this.selectedToggleButton != childs as ToggleButton && childs is ToggleButton)
                {
                    ((ToggleButton)childs).IsChecked = false;
                }
            }

            if (this.selectedToggleButton.IsChecked == false)
            {
                // The Checked handler is detached while checking in code; otherwise setting
                // IsChecked would re-enter changedUCControl through toggleButton_Checked.
                this.selectedToggleButton.Checked -= new RoutedEventHandler(this.toggleButton_Checked);
                this.selectedToggleButton.IsChecked = true;
                this.selectedToggleButton.Checked += new RoutedEventHandler(this.toggleButton_Checked);
            }

            setUCContainer(ucType, val);
        }

        /// <summary>
        /// Sets user controls in main window
        /// </summary>
        /// <param name="ucType"></param>
        /// <param name="value"></param>
        private void setUCContainer(UCType ucType, object value = null)
        {
            // The panel holds at most one control per type. An existing control of this type is
            // made visible and given the new value, and all others are collapsed. A new control is
            // created only when none of this type exists.
            object val = this.setUCValue(ucType, value);
            bool existChild = false;
            foreach (var childs in this.userControlParentPanel.Children)
            {
                if (childs is UCBase)
                {
                    if ((childs as UCBase).UCType == ucType)
                    {
                        existChild = true;
                        (childs as UCBase).Visibility = Visibility.Visible;
                        (childs as UCBase).setValue(val);
                        this.showWindow();
                    }
                    else
                    {
                        // A web view that is being hidden is told to pause its content before it
                        // is collapsed.
                        if ((childs as UCBase).UCType == UCType.WEBVIEW)
                        {
                            ((UCWebView)childs).InjectPauseContent();
                        }
                        (childs as UCBase).Visibility = Visibility.Collapsed;
                    }
                }
            }

            if (!existChild)
            {
                UCBase control = null;
                switch (ucType)
                {
                    case UCType.JOIN_CLASS:
                        // JoinClass is wired only when the control is created, so the handler is
                        // attached once.
                        control = new UCJoinCourse(val);
                        ((UCJoinCourse)control).JoinClass += new UCJoinCourse.JoinClassHandler(this.joinClassPanel_JoinClass);
                        break;
                    case UCType.WEBVIEW:
                        control = new UCWebView(val);
                        break;
                    case UCType.IMAGEVIEW:
                        control = new UCImageView(val);
                        break;
                    case UCType.SCREENSHARING:
                        control = new UCScreenSharing(val);
                        break;
                }

                // A type without a case leaves control null, and nothing is added.
                if (control != null)
                {
                    this.userControlParentPanel.Children.Add(control);
                    this.showWindow();
                }
            }
        }

        /// <summary>
        /// Sets user control's perameters in main window
        /// </summary>
        /// <param name="ucType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private object setUCValue(UCType ucType, object value = null)
        {
            // Maps the caller's value to what each control takes. JOIN_CLASS ignores it and uses
            // the current classinfo, which is null when no session exists. WEBVIEW keeps null or
            // takes the string form. IMAGEVIEW turns null into an empty string. SCREENSHARING
            // always uses rdpConnectionString.
            object val = null;
            switch (ucType)
            {
                case UCType.JOIN_CLASS:
                    {
                        val = SystemManager.GetInstance().classinfo;
                        break;
                    }
                case UCType.WEBVIEW:
                    {

                        if (value != null)
                        {
                            val = value.ToString();
                        }

                        break;
                    }
                case UCType.IMAGEVIEW:
                    {
                        val = value == null ? String.Empty : value.ToString();
                        break;
                    }
                case UCType.SCREENSHARING:
                    {
                        val = rdpConnectionString;
                        break;
                    }
            }

            return val;
        }

        /// <summary>
        /// Returns the first menu ToggleButton whose Tag parses to the type, or null if none does;
        /// Enum.Parse throws on a Tag that is not a UCType name.
        /// </summary>
        private ToggleButton searchControlToggleButton(UCType ucType)
        {
            ToggleButton result = null;
            foreach (var childs in this.mainMenuContainer.Children)
            {
                if (childs is ToggleButton && this.getToggleButtonType(((ToggleButton)childs).Tag.ToString()) == ucType)
                {
                    result = (ToggleButton)childs;
                    break;
                }
            }

            return result;
        }

        private void toggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clicking the active button again unchecks it; this re-checks it with the Checked
            // handler detached so the view is not reloaded.
            if (sender == this.selectedToggleButton)
            {
                this.selectedToggleButton.Checked -= new RoutedEventHandler(this.toggleButton_Checked);
                this.selectedToggleButton.IsChecked = true;
                this.selectedToggleButton.Checked += new RoutedEventHandler(this.toggleButton_Checked);
            }
        }

        private void toggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // User clicks land here; the Tag text picks the control type, so a Tag of WEBVIEW
            // parses to UCType.WEBVIEW.
            UCType ucType = this.getToggleButtonType(((ToggleButton)sender).Tag.ToString());
            changedUCControl(ucType, null, (ToggleButton)sender);
        }

        private UCType getToggleButtonType(string value)
        {
            return (UCType)Enum.Parse(typeof(UCType), value);
        }

        private void classSiteButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(@"https://classroom-portal.example");
            // Minimized so the browser opened by the line above stays in front.
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void closeSessionButton_Click(object sender, RoutedEventArgs e)
        {           
            SmartBoardCyleNo.Common.SystemManager systemManager = SmartBoardCyleNo.Common.SystemManager.GetInstance();
            // The confirmation appears only while a session is active; otherwise the click does
            // nothing.
            if (systemManager.classinfo != null)
            {
                if (System.Windows.MessageBox.Show(SBMessageConstants.COURSE_THE_END, SBMessageConstants.WARNING, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    CloseSession();
                }
            }
        }

        #endregion

        #region Window Manipulation

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // The tray icon stands in for the window and is visible only while the window is
            // minimized.
            switch (this.WindowState)
            {
                case System.Windows.WindowState.Normal:
                case System.Windows.WindowState.Maximized:
                    this.notifyIcon.Visible = false;
                    break;
                case System.Windows.WindowState.Minimized:
                    this.notifyIcon.Visible = true;
                    break;
            }
        }

        private void showNotifyIconToolTip(string content, string title = "", int defaultTimeOut = 500, ToolTipIcon toolTipIcon = ToolTipIcon.None)
        {
            // Text, icon and title are set before ShowBalloonTip so the balloon shows all three;
            // the timeout is in milliseconds.
            this.notifyIcon.BalloonTipText = content;
            this.notifyIcon.BalloonTipIcon = toolTipIcon;
            this.notifyIcon.BalloonTipTitle = title;
            this.notifyIcon.ShowBalloonTip(defaultTimeOut);
        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Activates the window without changing its WindowState.
            Activate();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            // Leaves any active session, stops the listeners with Initializer.Terminate, then ends
            // the application.
            this.notifyIcon.Visible = false;
            if (SmartBoardCyleNo.Common.SystemManager.GetInstance().classinfo != null)
            {
                CloseSession();
            }
            Initializer.Terminate();
            System.Windows.Application.Current.Shutdown();
        }

        private void showWindow()
        {
            // Brings this window to the front through its Win32 handle; it is called whenever a
            // control is shown or added.
            UISwitcher.SwitchToWindow(new WindowInteropHelper(this).Handle);
        }

        private void hideWindow()
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        #endregion

        #region Main Window Button Events

        private void minimizedButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            string messageBoxText = "Uygulamadan çıkmak istediğinize emin misiniz?";
            string caption = "VSınıf";
            MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.None;
            // Exits only after the user confirms, then runs the same session and listener teardown
            // as MainWindow_Closed.
            if (System.Windows.MessageBox.Show(messageBoxText, caption, button, icon) == MessageBoxResult.Yes)
            {
                this.notifyIcon.Visible = false;
                if (SmartBoardCyleNo.Common.SystemManager.GetInstance().classinfo != null)
                {
                    CloseSession();
                }
                Initializer.Terminate();
                System.Windows.Application.Current.Shutdown();
            }
        }

        #endregion
    }
}
