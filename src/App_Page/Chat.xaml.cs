/*
 * Runs a customer-side live chat window against a SignalR hub. The start button checks four form
 * fields and passes them to chatWindow, which stores them and calls StartConnection.
 * StartConnection starts a one-second countdown timer, opens the hub connection, registers server
 * callbacks and, once connected, sends initiateChatRequest. If chatAccepted arrives first, it
 * records the agent connection and log IDs and switches to the chat panel; sends, typing signals
 * and incoming messages then use those IDs. If the countdown runs out without acceptance, the form
 * is restored and the details go to sendmail as an offline request.
 */
using System.Collections.Generic;
using System.Net;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Threading;
using System;
using System.Data.SqlClient;
using System.Windows;
using Microsoft.AspNet.SignalR.Client;
using System.Net.Http;
using MahApps.Metro.Controls;
using Design.Control;
using Design.App_Class;

namespace Design.App_Page
{
    /// <summary>
    /// Interaction logic for Chat.xaml
    /// </summary>
    public partial class Chat : MetroWindow
    {

        #region ======Server Variable Declaration=======

        /// <summary>
        /// One HttpClient shared by all Chat instances; its default headers persist across sendmail
        /// calls, which is why sendmail adds the Referer header only once.
        /// </summary>
        static readonly HttpClient client = new HttpClient();
        /// <summary>
        /// Form values captured by chatWindow, plus the agent connection ID, agent name and log ID
        /// filled in by chatAccepted; onChatTransfered can later replace the connection ID.
        /// </summary>
        string _name, _emailID, _contactNumber, _message, _agentConnectionID, _agentName, _logID = null;
        IHubProxy proxy;
        HubConnection _connection;
        DispatcherTimer connectionTimer;
        /// <summary>
        /// Set only by chatAccepted; the timer reads it to decide whether the offline fallback
        /// fires.
        /// </summary>
        bool _isconnectedToAgent = false;
        /// <summary>
        /// Countdown measured in timer ticks, reset to 60 by StartConnection.
        /// </summary>
        int tik = 60;
        #endregion

        public Chat()
        {
            try
            {
                InitializeComponent();

            }
            catch (Exception)
            { }
        }
        private void btnStartChat_Click(object sender, RoutedEventArgs e)
        {
            // The fields are checked in order, and the first one that is blank after trimming
            // shows the same notice; only when all four have text does the window move from the
            // form to the waiting panel.
            if (txtName.Text.Trim() == "" || txtName.Text == null)
            {
                DialogManager.ShowMessageAsync(this, "Notification", "Please Enter missing values to start chat.");
            }
            else if (txtEmail.Text.Trim() == "" || txtEmail.Text.Trim() == null)
            {
                DialogManager.ShowMessageAsync(this, "Notification", "Please Enter missing values to start chat.");
            }
            else if (txtContact.Text.Trim() == "" || txtContact.Text.Trim() == null)
            {
                DialogManager.ShowMessageAsync(this, "Notification", "Please Enter missing values to start chat.");
            }
            else if (txtMessage.Text.Trim() == "" || txtMessage.Text.Trim() == null)
            {
                DialogManager.ShowMessageAsync(this, "Notification", "Please Enter missing values to start chat.");
            }
            else
            {
                // The IP lookup inside StartConnection is a synchronous download, so the UI thread
                // waits for it before these panel changes run; the hub start itself continues
                // asynchronously.
                chatWindow(txtName.Text.Trim(), txtEmail.Text.Trim(), txtContact.Text.Trim(), txtMessage.Text.Trim());
                stackchatForm.Visibility = Visibility.Hidden;
                stackwaitingForChat.Visibility = Visibility.Visible;
                lblwaitingMessage.Text = "Please Wait Connecting....";
                stackchatWindow.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Stores the four values in fields so the hub continuation and the timer fallback can read
        /// them later, then begins the connection.
        /// </summary>
        public void chatWindow(string name, string emailID, string contactNumber, string message)
        {
            _name = name;
            _emailID = emailID;
            _contactNumber = contactNumber;
            _message = message;
            InitializeComponent();
            StartConnection();
        }

        private void onConnectedToServer(bool status)
        {

        }

        private void StartConnection()
        {

            #region Api connection using signal


            try
            {
                // One-second ticks against tik = 60 give roughly a minute: 60 ticks decrement to
                // zero, the 61st triggers the fallback. The timer starts first, so a failed lookup
                // or hub setup still ends in the offline request.
                connectionTimer = new DispatcherTimer();
                connectionTimer.Interval = new TimeSpan(0, 0, 0, 1);
                connectionTimer.Tick += connectionTimer_Tick;
                connectionTimer.Start();
                tik = 60;

                WebClient wc = new WebClient();
                // The full response body is sent, escaped, as the connection query string below,
                // so the hub receives it with every request.
                string ipinfo = wc.DownloadString("http://ipinfo.io");

                // A connection left from an earlier request is stopped before the new one.
                if (_connection != null)
                    _connection.Dispose();
                // The callbacks below are registered on the proxy before Start, because the
                // SignalR client only routes callbacks to proxies created before the connection
                // starts.
                _connection = new HubConnection("http://chat.helpdesk.example/ ", "ChatQS=" + Uri.EscapeDataString(ipinfo));
                proxy = _connection.CreateHubProxy("externalChatHub");

                // Server callbacks arrive on a background thread, which is why handlers that touch
                // controls wrap their work in Dispatcher.Invoke.
                proxy.On<string, string, string>("onChatAccepted", chatAccepted);
                proxy.On<string, string>("onNewMessageReceived", onNewMessageReceived);
                proxy.On("onTypingSignalReceivedExternal", onTypingSignalReceivedExternal);
                proxy.On<string>("onChatTransfered", onChatTransfered);
                proxy.On<string>("ping", onPing);

                // This continuation runs off the UI thread; a failed start is only logged, leaving
                // the timer to fall back to the offline request when the countdown ends.
                _connection.Start().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        DataAccessLayer.ErrorLogger(task.Exception.GetBaseException());
                    }
                    else
                    {

                        // Sends the stored form values as the chat request; the answer comes back
                        // later through onChatAccepted.
                        proxy.Invoke("initiateChatRequest", _name, _emailID, _contactNumber, _message);

                    }
                });
            }
            catch (Exception ex)
            {
                // Synchronous failures are logged and swallowed, so the window stays on the
                // waiting panel.
                DataAccessLayer.ErrorLogger(ex);
            }
            #endregion
        }


        private void connectionTimer_Tick(object sender, EventArgs e)
        {
            // Example: if chatAccepted arrives at tick 20, tik still counts down to zero, and
            // later ticks do nothing because the else-if condition is false.
            if (tik > 0)
                tik--;
            else if (!_isconnectedToAgent)
            {
                try
                {
                    lblwaitingMessage.Text = "Our experts are busy now.We have registered your request, will get back to you soon!";
                    DialogManager.ShowMessageAsync(this, "Notification", "Our experts are busy now.We have registered your request, will get back to you soon!.");
                    stackchatForm.Visibility = Visibility.Visible;
                    stackwaitingForChat.Visibility = Visibility.Hidden;
                    stackchatWindow.Visibility = Visibility.Hidden;
                }
                catch (Exception ex)
                {
                    DataAccessLayer.ErrorLogger(ex);

                }
                finally
                {
                    // Placed in finally so the offline request is sent and the timer stopped even
                    // if updating the controls throws; stopping here keeps the fallback from
                    // firing a second time.
                    sendmail(_name, _emailID, _contactNumber, _message, BusinessAccessLayer.MacAddress());
                    connectionTimer.Stop();
                }
            }
        }






        private void onPing(string from)
        {
            // Answers the server's availability probe by sending the caller identifier back.
            proxy.Invoke("isAvailableResponse", from);
        }

        private void onChatTransfered(string newConnectionID)
        {
            // Later sends and typing signals go to the new agent connection; the log ID stays
            // unchanged.
            _agentConnectionID = newConnectionID;
        }

        private void onTypingSignalReceivedExternal()
        {
        }

        private void sendTypingSignal()
        {
            // Targets whichever agent connection is current; before acceptance that ID is still
            // null.
            proxy.Invoke("SendTypingSignal", _agentConnectionID);
        }

        private void onNewMessageReceived(string from, string message)
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    // Agent messages are left-aligned and user messages right-aligned, each with a
                    // 5-pixel top margin, and the view scrolls to the newest one.
                    messagefromAgent mfa = new messagefromAgent(message);
                    mfa.HorizontalAlignment = HorizontalAlignment.Left;
                    mfa.Margin = new Thickness(0, 5, 0, 0);
                    Chatbox.Children.Add(mfa);
                    Scroll.ScrollToEnd();
                });
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }

        private void chatAccepted(string agentConnectionID, string AgentName, string logID)
        {

            try
            {
                // The flag is set before the UI switch, so a tick that reaches zero no longer
                // triggers the offline request even if the dispatcher work fails.
                _isconnectedToAgent = true;
                _agentConnectionID = agentConnectionID;
                _agentName = AgentName;
                _logID = logID;

                Dispatcher.Invoke(() =>
                {
                    stackchatForm.Visibility = Visibility.Hidden;
                    stackwaitingForChat.Visibility = Visibility.Hidden;
                    stackchatWindow.Visibility = Visibility.Visible;
                    lblAgentName.Text = "Connected With " + AgentName.ToString();
                });
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The text goes to the current agent with the log ID from chatAccepted, then is
                // shown locally and the input cleared; the invoke task is not awaited, so only
                // synchronous errors reach the catch.
                proxy.Invoke("sentMessage", _agentConnectionID, txtClientMessage.Text, _logID);
                mesagefromUser mfu = new mesagefromUser(txtClientMessage.Text);
                mfu.HorizontalAlignment = HorizontalAlignment.Right;
                mfu.Margin = new Thickness(0, 5, 0, 0);
                Chatbox.Children.Add(mfu);
                txtClientMessage.Text = null;
                Scroll.ScrollToEnd();
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }

        private void chatwindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Key presses become typing signals only while the chat panel is visible, which
                // happens only after chatAccepted.
                if (stackchatWindow.Visibility == Visibility.Visible)
                {
                    sendTypingSignal();
                }
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }
        #region External chat offline

        /// <summary>
        /// Posts the form values and the value from BusinessAccessLayer.MacAddress() as URL-encoded
        /// form data; the timer calls it when no agent accepts in time.
        /// </summary>
        public async void sendmail(string name, string mail, string contact, string message, string mac)
        {
            try
            {
                var postData = new Dictionary<string, string>();

                postData.Add("Name", name);
                postData.Add("EmailID", mail);
                postData.Add("ContactNumber", contact);
                postData.Add("Message", message);
                postData.Add("MacAddress", mac);
                postData.Add("App", "RalbeRen");
                FormUrlEncodedContent content = new FormUrlEncodedContent(postData);
                // Checks the typed Referrer property so the header is added to the shared client
                // only on the first call.
                if (client.DefaultRequestHeaders.Referrer == null)
                    client.DefaultRequestHeaders.Add("Referer", "https://www.ralberen.example/");
                HttpResponseMessage response = await client.PostAsync("https://api.helpdesk.example/api/ChatOffline ", content);
                string result = await response.Content.ReadAsStringAsync();
                // Only status 200 counts as success; any other status shows a message box, while
                // exceptions such as network failures are only logged.
                if (response.StatusCode.ToString() == "OK")
                {
                }
                else
                {
                    MessageBox.Show("A System Issue Occures While Registering Request. please try again.");
                }
            }
            catch (Exception e)
            {
                DataAccessLayer.ErrorLogger(e);
            }

        }
        #endregion

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Hooked up at load so key presses anywhere in the window reach chatwindow_KeyDown.
            this.KeyDown += new System.Windows.Input.KeyEventHandler(chatwindow_KeyDown);
        }

        private void MetroWindow_Closed(object sender, EventArgs e)
        {
            // Disposing the connection stops it, so no hub callbacks arrive for a closed window.
            if (_connection != null)
                _connection.Dispose();
        }
    }
}
