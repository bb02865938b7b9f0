/*
 * Runs a step-by-step install of border media across a group of multi-head kiosks from one machine
 * in the group. EnteringForm reads this machine's slot number and loads the group's slot table
 * into a hostname-keyed dictionary of HostInfo. The form then calls DoStep with step numbers in
 * order. Each step can update the shared message labels, the per-host Status and AvailResult
 * values, and _currentShowChoices, which the ChoiceAvail methods read to decide which buttons to
 * offer. In order, the steps check for the media, check this machine's role, ping every host and
 * look for open orders. They then confirm with the user, push and run a shutdown-blocking batch on
 * the other hosts, and stage the media locally. Last, they copy it to the other hosts, push and
 * run an install batch there, install locally and clean up. Remote files travel over
 * administrative shares, and remote commands are started through WMI Win32_Process.Create.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.ModuleMgmt;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Management;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.SoftwareManifest;
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.Views.InstallBorders
{
  public class FormInstallMultiHeadBordersController : SetupKioskFormController, FormInstallMultiHeadBorders.IController
  {
    #region Public Interface

    /// <summary>
    /// Slot 14 marks the apex and slot 15 the kpk host; iAmSatellite treats every slot from 0 to 13
    /// as a satellite.
    /// </summary>
    const int SLOT_APEX = 14;
    const int SLOT_HOST = 15;

    /// <summary>
    /// Event to signal change in message to be displayed
    /// </summary>
    public event InstallMultiHeadBordersMessageReadyHandler MessageReady;

    /// <summary>
    /// Message to be shown during step 1
    /// </summary>
    public string LblMessage
    {
      // The setter raises MessageReady on every assignment, so a handler has to be attached before
      // any step runs. Assigning the lblMessage field directly raises nothing.
      get { return lblMessage; }
      set
      {
        lblMessage = value;
        this.MessageReady();
      }
    }

    /// <summary>
    /// Message to be shown during step 1
    /// </summary>
    public string LblMessage2
    {
      get { return lblMessage2; }
      set
      {
        lblMessage2 = value;
        this.MessageReady();
      }
    }

    /// <summary>
    /// Twelve steps; DoStep handles numbers 0 to 10 and treats every other number as the completion
    /// step.
    /// </summary>
    public int MaxSteps
    {
      get { return _max_steps; }
    }

    /// <summary>
    /// Returns the live dictionary built in Init2, so Status and AvailResult changes made by the
    /// steps are visible to the form through it.
    /// </summary>
    public Dictionary<string, HostInfo> HostSlots
    {
      get
      {
        return _hostInfoList;
      }
    }

    public eShowChoices currentShowChoices
    {
      get { return _currentShowChoices; }
      set { _currentShowChoices = value; }
    }

    public FormInstallMultiHeadBordersController(Navigator navigator) : base(navigator)
    {
      this._logger = new LoggingHelper("FormInstallMultiHeadBordersController");
    }

    #endregion Public Interface


    #region Variables

    /// <summary>
    /// Passed to Ping.Send as the timeout in milliseconds, so each host gets 10 ms to answer.
    /// </summary>
    private int _pingTimeoutValue = 10;

    private const int _max_steps = 12;
    private const string FILECOPY_CMD = "cmd";
    /// <summary>
    /// The /R /I /E /Y switches let xcopy overwrite read-only files, treat the destination as a
    /// directory, copy subdirectories including empty ones and skip overwrite prompts. The same cmd
    /// executable also runs the other /C commands in this class.
    /// </summary>
    private const string FILECOPY_ARGS = "/C xcopy /RIEY";

    /// <summary>
    /// Staging folder on this machine. KPK_TMP_BORDERS_R is the same folder reached through the E$
    /// share of a remote host, so the remote install batch can refer to its copy by TMP_PATH.
    /// </summary>
    private const string TMP_PATH = @"E:\temp\MultiHeadBorders\";
    private const string REMOTE_UPGRADE_FILENAME = @"E:\temp\MultiHeadBorders\MHBordersRemoteInstall.bat";
    private const string REMOTE_CREATEBLOCKED_FILENAME = @"E:\temp\MHBordersShutdownBlocked.bat";

    private const string KPK_TMP_BORDERS_R = @"E$\temp\MultiHeadBorders\";
    private const string KPK_BIN = @"E:\ZALSALIO\Bin\";
    /// <summary>
    /// Remote folder that receives the generated batch files in Step_RunRemotely;
    /// CreateRemoteProcess then starts them by file name alone.
    /// </summary>
    private const string KPK_BIN_R = @"E$\KPM\Bin\";

    private const string APEX_BIN_R = @"E$\DPS900\Bin\";

    private const string SQL_LOGIN_PASSWORD = "<password>";
    
    /// <summary>
    /// Set by steps when they stop, and read by ChoiceAvailRetry, ChoiceAvailContinue and
    /// ChoiceAvailExit.
    /// </summary>
    private eShowChoices _currentShowChoices;
    private IMediaSupport _mm = MediaSupport.Instance;
    private int mySlot;
    /// <summary>
    /// Path read from configuration in EnteringForm. The shutdown batch writes to it and the remote
    /// install batch deletes it.
    /// </summary>
    private string blockingFile = null;

    private MultiHeadSettingHelper _mhsh; //MultiheadHelper
    private HostInfo _localHostInfo;
    private Dictionary<string, HostInfo> _hostInfoList;
    private string lblMessage;
    private string lblMessage2;
    /// <summary>
    /// One shared start mark for TimeDurationLogger, so starting a new timing overwrites any timing
    /// still running.
    /// </summary>
    private DateTime stepDurationStartTime;
    private LoggingHelper _logger = null;
    #endregion Variables

    #region Controller implementation

    /// <summary>
    /// Must run before DoStep, because it sets mySlot and blockingFile and builds _hostInfoList and
    /// _localHostInfo, which every step reads.
    /// </summary>
    public virtual void EnteringForm()
    {
      _mhsh = MultiHeadSettingHelper.Instance;
      mySlot =(int) Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.SlotNumber;

      // If the configuration has no value, the default path under E:\temp is used.
      blockingFile = Velneto.RetailPlatform.Config.Cfg.GetString("AutoStartupShutdownPrivateValues","BlockingFileName","E:\\temp\\BlockShutdown.txt");

      Init2();
    }

    /// <summary>
    /// Fetches the slot table XML for this machine's group and splits it into three parallel
    /// arrays, where index i of each array describes one host. If either call fails or any array is
    /// null, the dictionary stays empty and _localHostInfo stays null; Step_ReadSlotTable then
    /// reports that no kiosks are available.
    /// </summary>
    private void Init2()
    {
      _hostInfoList = new Dictionary<string, HostInfo>();

      int[] slot;
      string[] hostname, orderManagementServerNicIP;
      string xml = null;
      bool ret = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.GetSlotTable( Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.MyGroup, out xml);
      if (ret)
      {
        ret = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.GetSlotTableData(xml, out slot, out hostname, out orderManagementServerNicIP);
        if (ret && (slot != null) && (hostname != null) && (orderManagementServerNicIP != null))
        {
          for (int i = 0; i < slot.Length; i++)
          {
            try
            {
              // Dictionary.Add throws on a duplicate or null hostname. The catch logs it, keeps
              // the first entry and carries on with the next index.
              _hostInfoList.Add(hostname[i], new HostInfo(slot[i], hostname[i], orderManagementServerNicIP[i]));
            }
            catch (Exception ex)
            {
              this._logger.LogWarn("Problem adding to list of hosts- " + hostname[i] + " " + ex.ToString());
            }
            // _localHostInfo is a separate HostInfo instance, not the dictionary entry, so status
            // updates for this machine go through _hostInfoList[_localHostInfo.Hostname]. If
            // several rows carry mySlot, the last one wins.
            if (slot[i] == mySlot)
            {
              _localHostInfo = new HostInfo(slot[i], hostname[i], orderManagementServerNicIP[i]);
            }
          }
        }
      }
    }

    /// <summary>
    /// Optionally do periodic stuff in here to check to see if we can continue.
    /// </summary>
    /// <param name="stepNum"></param>
    /// <returns></returns>
    public bool DoStep(int stepNum)
    {
      bool result = true;
      // Steps 5 and 8 share a pattern: write a batch file locally, then push it to every other
      // reachable host and start it there.
      switch (stepNum)
      {
        case 0:
          
          this.LblMessage = _mm.GetTextString("MHU.AboutToInstall");
          result = Step_VerifyMedia();
          break;
        case 1:
          result = Step_ReadSlotTable();
          break;
        case 2:
          result = Step_PingConnections();
          break;
        case 3:
          result = Step_ActiveOrders();
          break;

        case 4:
          result = Step_VerifyProceedInstall();
          break;

        case 5:
          // The lines variable declared here is reused in case 8, because all sections of a switch
          // share one scope.
          List<string> lines = CreateShutdownBlocked();
          CreateTextFile(REMOTE_CREATEBLOCKED_FILENAME, lines);
          result = Step_RunRemotely(REMOTE_CREATEBLOCKED_FILENAME);
          break;

        case 6:
          result = Step_CopyFromMedia();
          break;

        case 7:
          result = Step_CopyFilesToKpk();
          break;

        case 8:
          lines = CreateRunRemoteInstall();
          CreateTextFile(REMOTE_UPGRADE_FILENAME, lines);
          result = Step_RunRemotely(REMOTE_UPGRADE_FILENAME);
          break;
        case 9:
          result = Step_UpgradeLocally();
          break;

        case 10:
          result = Step_CleanupLocally();
          break;

        // Any number outside 0 to 10, including 11 and above, only shows the completion text and
        // returns true.
        default:
          this.LblMessage =  _mm.GetTextString("INSTALLATION_COMPLETE");
          break;
      }
      return result;
    }

    public void NavigateContinue()
    {
      this.Navigate("continue");
    }

    public bool ChoiceAvailRetry()
    {
      // Retry is offered for RetryExit and All. Continue is offered for Both, ContinueOnly and
      // All. Exit is offered for Both, ExitOnly, RetryExit and All. None offers nothing.
      if (currentShowChoices == eShowChoices.RetryExit || currentShowChoices == eShowChoices.All )
        return true;
       return false;
    }

    public bool ChoiceAvailContinue()
    {
      if (currentShowChoices == eShowChoices.Both || currentShowChoices == eShowChoices.ContinueOnly || currentShowChoices == eShowChoices.All)
        return true;
       return false;
    }

    public bool ChoiceAvailExit()
    {
      if (currentShowChoices == eShowChoices.Both || currentShowChoices == eShowChoices.ExitOnly || currentShowChoices == eShowChoices.RetryExit || currentShowChoices == eShowChoices.All)
        return true;
       return false;
    }

    #endregion Controller implementation

    #region Background processing - read slot table, copy files ...

    /// <summary>
    /// 1a - Read the slot table to get the list of KPKs.
    /// 1b - Check to see apex or kpk host
    /// </summary>
    private bool Step_ReadSlotTable()
    {
        // The checks run in order: an empty host list allows Exit only; a kpk host in a group that
        // has an apex, or any satellite, gets Both. For example, slot 15 in a group holding slot
        // 14 stops, slot 14 passes, slot 15 with no apex passes, and slot 3 stops. A slot outside
        // 0 to 15 passes every check.
        LblMessage =  _mm.GetTextString("MHU.ReadSlotTable");
        LblMessage2 = _mm.GetTextString("MHU.WaitForChecks");

        // we may not have a list of hosts
        if ( _hostInfoList.Count <= 0)
        {
            LblMessage = _mm.GetTextString("MHU.Warn.NoKiosksAvail");
            LblMessage2 = "";
            _currentShowChoices = eShowChoices.ExitOnly;

            return false;
        }

        // if this is the Host and apex is in the cluster, we should not perform this task
        if (iAmKpkHost() && isApexInCluster())
        {
            _logger.LogWarn("Should not run from a KPK Host if there is an APEX in the group");
            LblMessage = _mm.GetTextString("MHU.Warn.YouAreNotOnAPEXInstall");
            _currentShowChoices = eShowChoices.Both;
            return false;
        }

        // if this is a satellite, we should not perform this task
        if (iAmSatellite())
        {
            _logger.LogInfo("iAmSatellite");
            _currentShowChoices = eShowChoices.None;
            // With an apex in the group, the satellite is directed to the apex; otherwise it is
            // directed to the host.
            string text = (isApexInCluster() ? "MHU.Warn.YouAreNotOnAPEXInstall" : "MHU.Warn.YouAreNotOnHOSTInstall");
            _logger.LogInfo("IsSatilliteWarnNeeded: yes. Use text: " + text);
            LblMessage = _mm.GetTextString(text);
            _currentShowChoices = eShowChoices.Both;
            return false;
        }
        return true;
    }

    private bool iAmSatellite()
    {
      // True only for slots 0 to 13, so the apex (14), the host (15) and any negative slot are
      // excluded.
      return  mySlot >= 0 &&  mySlot < SLOT_APEX;
    }

    private bool iAmKpkHost()
    {
      return  mySlot == SLOT_HOST;
    }

    private bool iAmApex()
    {
      return  mySlot == SLOT_APEX;
    }

    private bool isApexInCluster()
    {
      return isSlotInCluster(SLOT_APEX);
    }

    private bool isHostInCluster()
    {
      return isSlotInCluster(SLOT_HOST);
    }

    private bool isSlotInCluster(int slot)
    {
      // Linear scan over the entries that returns true on the first HostInfo whose Slot matches.
      bool retVal = false;
      foreach (string key in _hostInfoList.Keys)
      {
        HostInfo info = (HostInfo)_hostInfoList[key];
        if (info.Slot == slot)
        {
          retVal = true;
          break;
        }
      }
      return retVal;
    }

    /// <summary>
    /// 2. ping all of the Connections from the host
    /// </summary>
    private bool Step_PingConnections()
    {
      _logger.LogInfo("Step_PingConnections");
      // Pings every entry, including this machine, and records PingResult, Status and AvailResult
      // for each one. Failed names collect in retStr with a leading space. For example, with hosts
      // A, B and C where only B fails, retStr becomes " B", the substituted warning is shown,
      // choices become All and the step returns false.
      bool result = true;

      LblMessage = _mm.GetTextString("MHU.TestConnections");
      string retStr = "";
      TimeDurationLogger(null);

      foreach (string key in _hostInfoList.Keys)
      {
        HostInfo info = (HostInfo)_hostInfoList[key];
        // The assignment inside the condition both stores the ping result on the entry and tests
        // it.
        if (false == (info.PingResult = PingHost(info.Hostname)))
        {
          retStr = retStr + " " + info.Hostname;
          info.Status = _mm.GetTextString("MHU.WARN.Unavailable");
          info.AvailResult = false;
        }
        else
        {
          info.Status = _mm.GetTextString("MHU.Found");
          info.AvailResult = true;
        }
      }
      TimeDurationLogger("Ping Connections");

      if (retStr.Length > 0)
      {
        result = false;

        LblMessage =  _mm.GetTextStringSubst("MHU.Warn.PingFailInstall", retStr);
        _currentShowChoices = eShowChoices.All;
        _logger.LogWarn("Cant connect to" + retStr);
      }
      return result;
    }

    private bool PingHost(string hostname)
    {
        // Only IPStatus.Success counts as reachable. Every exception from Ping.Send, such as an
        // unresolvable name, leaves the result false.
        bool RetVal = false;

        try
        {
          Ping pingSender = new Ping();
          PingOptions options = new PingOptions();

          // Use the default Ttl value which is 128,
          // but change the fragmentation behavior.
          options.DontFragment = true;

          // Create a buffer of 32 bytes of data to be transmitted.
          string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
          byte[] buffer = Encoding.ASCII.GetBytes(data);
          int timeout = _pingTimeoutValue;
          // Sends the 32-byte payload with Don't Fragment set and the 10 ms timeout.
          PingReply reply = pingSender.Send(hostname , timeout, buffer, options);
          if (reply.Status == IPStatus.Success)
          {
            RetVal = true;
          }
        }
        catch (Exception) { /* just want the send to throw the error if it times out or cant be found as the RetVal will stay false */ }
        return RetVal;
      }
    /// <summary>
    /// 3. Check to see if the any orders are active.
    /// </summary>
    private bool Step_ActiveOrders()
    {
      _logger.LogInfo("Step_ActiveOrders - Checking for active orders");
      // Requires _localHostInfo to be set, which means the slot table held this machine's slot.
      // Only hosts that answered the ping are checked: this machine through the business objects,
      // the others through sqlcmd run remotely. A host with open orders makes the step return
      // false with choices All, and its AvailResult is cleared so the later copy and run steps
      // skip it. Hosts that failed the ping keep the false AvailResult set in step 2.
      bool result = true;
      bool thisHostIsActive = false;

      LblMessage = _mm.GetTextString("MHU.CheckActiveOrders");

      TimeDurationLogger(null);

      foreach (string key in _hostInfoList.Keys)
      {
        HostInfo info = (HostInfo)_hostInfoList[key];
        if (info.PingResult)
        {
            if(info.Hostname.Equals(_localHostInfo.Hostname))
            {
                thisHostIsActive = AnyActiveOrdersOnHost(info.Hostname);
            }else
            {
                thisHostIsActive = AnyActiveOrdersFromOsql(info.Hostname);
            }

            if (thisHostIsActive)
            {
              result = false;
              info.Status = _mm.GetTextString("MHU.ActiveOrders");
              _logger.LogWarn(String.Format("There are active orders on Host:{0} Slot{1}", info.Hostname, info.Slot));
              LblMessage = _mm.GetTextString("MHU.Warn.ActiveOrdersInstall");
              _currentShowChoices = eShowChoices.All;
              info.AvailResult = false;
            }
            else
            {
              info.AvailResult = true;
              info.Status = _mm.GetTextString("MHU.Ready");
            }
        }
      }
      TimeDurationLogger("Check for active orders");

    return result;
    }
    
    /// <summary>
      /// 
      /// </summary>
    /// <param name="host"></param>
    /// <returns></returns>
      private bool AnyActiveOrdersFromOsql(string host)
    {
        // Starts at true, so every path that cannot prove the absence of orders reports open
        // orders. This covers a failed launch, a done file that never appears and any exception.
        // Only a result file containing "(0 rows affected)" gives false.
        bool retVal = true;
        try
        {
            //
            //Run the order query on the remote machine writing the result to a file,
            //then wait until the done file shows up and read the result.
            //
            string result_fn = string.Format(@"\\{0}\c$\temp\_MHU_AO.txt", host);
            string done_fn = string.Format(@"\\{0}\c$\temp\_MHU_AO_DONE.txt", host);
            // Both files sit in the remote C$ temp folder, reached by UNC path. The query output
            // goes to the result file, and the && means the empty done file is created only after
            // sqlcmd exits with success. The /h-1 switch drops column headers.
            String command = String.Format("CMD /C sqlcmd /U sa /P " + SQL_LOGIN_PASSWORD + " /d DLX /h-1 /Q \"select orderid from [Order] where status='3' OR (status is NULL AND sessionendtime is NULL)\" >{0} && copy /y NUL {1} >NUL", result_fn, done_fn);

            // The password is masked before the command is logged.
            _logger.LogInfo(String.Format("AnyActiveOrdersFromOsql: command: {0}", command.Replace(SQL_LOGIN_PASSWORD, "****")));

            //delete the result and done files before we execute command
            try
            {
                if (File.Exists(result_fn))
                {
                    File.Delete(result_fn);
                }
                if (File.Exists(done_fn))
                {
                    File.Delete(done_fn);
                }
            }
            catch (Exception exFile)
            {
                _logger.LogWarn(String.Format("AnyActiveOrdersFromOsql: ex: {0}", exFile.Message));
            }

            int processId = CreateRemoteProcess(host, command, null);
            if (processId > 0)
            {
                // Polls every 250 ms for up to 35 tries, about 8.75 seconds in all, because the
                // WMI launch returns as soon as the process starts rather than when it finishes.
                int loopCnt = 0;
                bool foundFile = false;
                do
                {
                    if (File.Exists(done_fn))
                    {
                        foundFile = true;
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(250);
                        loopCnt++;
                    }
                }
                while (loopCnt < 35);

                if (foundFile == false)
                {
                    _logger.LogWarn(String.Format("AnyActiveOrdersFromOsql: Never found the DONEFILE on host {0}", host));
                }
                else
                {
                    // Every line is scanned for the zero-row marker. When the query finds orders,
                    // sqlcmd prints a nonzero row count instead, so retVal stays true.
                    using (StreamReader reader = new StreamReader(result_fn))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.IndexOf("(0 rows affected)") >= 0)
                            {
                                retVal = false;
                            }
                        }
                    }
                }
            }
            else
            {
                _logger.LogWarn(String.Format("AnyActiveOrdersFromOsql: Launch of command on host {0} failed!", host));
            }
        }
        catch (Exception ex)
        {
            _logger.LogErr(ex.ToString());
            retVal = true;
        }
        return retVal;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="host"></param>
    /// <returns></returns>
    private bool AnyActiveOrdersOnHost(string host)
    {
        // Uses the same filter as the remote query: status 3, or no status and no session end
        // time. Any exception is treated as open orders, and the collection is disposed in every
        // case.
        bool hasOpenOrders = false;

        IOrderCollection orderCollection = null;

        try
        {
            BOFactory _boFactory = new BOFactory();
            orderCollection = (Velneto.RetailPlatform.BusinessObjects.IOrderCollection)_boFactory.GetBO("OrderCollection");

            string whereClause = "status='3' OR (status is NULL AND sessionendtime is NULL)";

            IRow[] wrapperRows = null;

            // When the setting is on, distributed rows are read instead of local rows.
            if (OrderManagementSettings.LoadDistributedDoneOrders == true)
            {
                wrapperRows = orderCollection.GetDistributedRows(true, whereClause);
            }
            else
            {
                wrapperRows = orderCollection.GetRows(true, whereClause);
            }
            if (wrapperRows.Length > 0)
            {
                hasOpenOrders = true;
            }
        }
        catch (Exception ex)
        {
            _logger.LogErr("AnyActiveOrdersOnHost: {0}",ex.ToString());
            hasOpenOrders = true;
        }
        finally
        {
            if (orderCollection != null)
            {
                orderCollection.Dispose();
            }
        }
        return hasOpenOrders;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    /// <param name="wait"></param>
    /// <returns></returns>
    private bool CreateLocalProcess(string cmd, string args, bool wait)
    {
      // Starts the command in a minimized window. With wait, a nonzero exit code gives false;
      // without wait, success only means the process started. Any exception gives false.
      bool bSuccess = true;

      _logger.LogInfo(string.Format("CreateLocalProcess cmd[{0}] args[{1}]", cmd, args));

      try
      {
        System.Diagnostics.Process p = new System.Diagnostics.Process();
        p.StartInfo.FileName = cmd;
        p.StartInfo.Arguments = args;
        p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
        p.Start();
        if (wait)
        {
          p.WaitForExit();
          if (p.ExitCode != 0)
          {
            bSuccess = false;
            _logger.LogErr(string.Format("CreateLocalProcess exit code [{0}]", p.ExitCode));
          }
        }
      }
      catch (Exception ex)
      {
        bSuccess = false;
        _logger.LogErr(string.Format("CreateLocalProcess [{0}]", ex.ToString()));
      }
      return bSuccess;
    }

    public int CreateRemoteProcess(string hostname, string executablePath, string CurrentDirectory)
    {
        // Connects to the WMI cimv2 namespace on the host under the caller's credentials. Returns
        // the new process id, or 0 if connecting, invoking or converting fails, and callers treat
        // any value of 0 or less as a failure.
        string scopePath = string.Format(@"\\{0}\root\cimv2", hostname);
        int procId = 0;
        try
        {
            _logger.LogInfo(string.Format("CreateRemoteProcess path:[{0}] cmd:[{1}]",scopePath,executablePath)); 
            ManagementScope scope = new ManagementScope(scopePath);

            //try to connect a few times before we return with a fail.
            bool scopeConnected = false;
            int maxTimes = 3;
            // Up to three connect attempts with a one-second pause after each failure, so an
            // unreachable host costs at least three seconds plus the connect timeouts.
            for (int loop = 1; loop <= maxTimes; loop++)
            {   //after third time we return the fail....
                try
                {
                    scope.Connect();
                    scopeConnected = true;
                    break;
                }
                catch (Exception ex)
                {   
                    _logger.LogErr(string.Format("CreateRemoteProcess - try:[{0} of {1}] [ERORR:{2}]",loop,maxTimes,ex.ToString())); 
                    System.Threading.Thread.Sleep(1000);
                }
            }

            if (scopeConnected)
            {
                ManagementClass mgmtClass = new ManagementClass("Win32_Process");
                mgmtClass.Scope = scope;
                ManagementBaseObject  inParams = mgmtClass.GetMethodParameters("Create");
                //
                //Command line to execute.
                //
                inParams["CommandLine"] = executablePath;
                if (!String.IsNullOrEmpty(CurrentDirectory))
                {
                    inParams["CurrentDirectory"] = CurrentDirectory;
                }

                //
                //Invoke method will return the below
                //
                //ReturnValue       32 bit number       Only use if an error
                //processId         32 bit number
                //
                ManagementBaseObject outParams = mgmtClass.InvokeMethod("Create", inParams, null);
                // The id only shows that the command was launched; it says nothing about whether
                // the command succeeded.
                string processId = outParams["processId"].ToString();
                _logger.LogInfo(string.Format("CreateRemoteProcess processId:[{0}]",processId)); 
                procId = Convert.ToInt32(processId);
            }

        }catch (Exception ex)
        {
          _logger.LogErr(string.Format("CreateRemoteProcess [{0}]", ex.ToString()));
        }
        return procId;
      }
    #endregion Background Processing

    #region files and file copies

    private bool Step_VerifyProceedInstall()
    {
      _logger.LogInfo("Step_VerifyProceedInstall - Ask to confirm installs");
      // Always returns false after showing the confirmation text with choices Both. Whether step 5
      // runs depends on how the caller acts on the user's choice.
      bool retVal = false;

      TimeDurationLogger(null);

      LblMessage =  _mm.GetTextString("MHU.VerifyProceedInstall");
      LblMessage2 ="";
      _currentShowChoices = eShowChoices.Both;

      TimeDurationLogger("Ask to confirm installs");
      return retVal;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private bool Step_VerifyMedia()
    {
      _logger.LogInfo("Step_VerifyMedia - check to see if media inserted");
      bool result = true;
      LblMessage =  _mm.GetTextString("MHU.CheckMedia");
      TimeDurationLogger(null);

      BorderCDAccessor accessor = new BorderCDAccessor();

      // A null drive letter means no border media was found; the user can then retry after
      // inserting it, or exit.
      string driveLetter = accessor.FindBorderDriveLetter();
      if (driveLetter == null)
      {
        LblMessage =  _mm.GetTextString("MHU.Warn.NoBorderCDFound");
        result = false;
        _currentShowChoices = eShowChoices.RetryExit;
      }

      TimeDurationLogger("Ask to confirm installs");
      return result;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private bool Step_CopyFromMedia()
    {

      _logger.LogInfo("Step_CopyFromMedia - Copy files from the media");
      bool result = true;

      LblMessage =    _mm.GetTextString("MHU.CopyFromMedia");
      LblMessage2 =   _mm.GetTextString("MHU.DoNotRemoveMedia");
      TimeDurationLogger(null);

      BorderCDAccessor accessor = new BorderCDAccessor();

      // The drive is looked up again rather than reusing the result from step 0. Only a non-apex
      // machine has its own dictionary entry marked as preparing.
      string driveLetter = accessor.FindBorderDriveLetter();
      if (_localHostInfo.Slot != SLOT_APEX)
      {
        _hostInfoList[ _localHostInfo.Hostname].Status = _mm.GetTextString("MHU.PreparingFiles");
      }

        // Runs cmd /C xcopy /RIEY followed by the drive and TMP_PATH, waiting for it to finish. A
        // nonzero xcopy exit code fails the step with Exit as the only choice.
        string args = String.Format("{0} {1} {2}", FILECOPY_ARGS, driveLetter, TMP_PATH);
        result = CreateLocalProcess(FILECOPY_CMD, args, true);
      TimeDurationLogger("Copy files from the media");

      if (!result)
      {
        _currentShowChoices = eShowChoices.ExitOnly;
        LblMessage = _mm.GetTextString("MHU.Error.CopyFromMedia");
        LblMessage2 = "";
        _logger.LogWarn("Error copying files from the media");
      }
      return result;
    }


    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private bool Step_CopyFilesToKpk()
    {
      _logger.LogInfo("Step_CopyFilesToKpk");
      // Copies the staged files to each other host whose AvailResult is true, waiting for each
      // copy. hostCount counts every entry, skipped ones included, so the progress text shows the
      // position in the dictionary out of the total count. For example, the fourth entry of five
      // shows 4 and 5.
      LblMessage2 = _mm.GetTextString("MHU.OkRemoveMedia");

      bool result = true;
      string errHostname = "";

      int hostCount = 0;
      int totalHosts = _hostInfoList.Count;

      foreach (string key in _hostInfoList.Keys)
      {
        HostInfo info = (HostInfo)_hostInfoList[key];
        hostCount++;
        if (info.Slot != mySlot && info.AvailResult)
        {
          info.Status = _mm.GetTextString("MHU.PreparingFiles");
          LblMessage =  _mm.GetTextStringSubst("MHU.CopyToKPK", hostCount.ToString(), totalHosts.ToString());
          try
          {
              // The destination is \\host\E$\temp\MultiHeadBorders\*.*, which is the remote form
              // of TMP_PATH.
              string argStr = String.Format(@"{0} {1}*.* \\{2}\{3}*.*", FILECOPY_ARGS, TMP_PATH, info.Hostname, KPK_TMP_BORDERS_R);
 
            TimeDurationLogger(null);
            result = CreateLocalProcess(FILECOPY_CMD, argStr, true);
            TimeDurationLogger(string.Format("Copy to {0} ...", info.Hostname));
            // The first failed copy marks that host as an error, records its name and breaks out
            // of the loop, so later hosts are not tried.
            if (result == false)
            {
              info.Status =  _mm.GetTextString("COMMON.ERROR");
              errHostname = info.Hostname;
              break;
            }
          }
          catch (Exception ex)
          {
            result = false;
            _logger.LogErr(ex.ToString());
          }
        }

        // When this check sees a failure, Exit becomes the only choice and the message names the
        // failing host.
        if (!result)
        {
          _currentShowChoices = eShowChoices.ExitOnly;
          LblMessage =  _mm.GetTextString("MHU.Error.CopyToKPK") + " " + errHostname;
        }
      }

      return result;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private bool Step_UpgradeLocally()
    {
      // Does nothing on the apex and returns true there. Elsewhere it runs InstallModuleApp and
      // then InstallPromoBorders against TMP_PATH, waiting for each; bSuccess holds the result of
      // the last command run.
      _logger.LogInfo("Step_UpgradeLocally - Start the upgrade locally");
      bool bSuccess = true;
      if (!iAmApex())
      {
        LblMessage = _mm.GetTextString("MHU.StartInstallLocally");
      }

      try
      {
        if (!iAmApex())
        {
          _hostInfoList[_localHostInfo.Hostname].Status = _mm.GetTextString("Loading");

          //
          // Update the module from the promo border cd
          //
          string arg1 = "/C InstallModuleApp -InstallRemoveable ";
          bSuccess = CreateLocalProcess(FILECOPY_CMD, String.Format("{0} {1}", arg1, TMP_PATH), true);
          _logger.LogInfo("Step_UpgradeLocally - After InstallModuleApp");
          //
          // install the borders on the media
          //
          arg1 = "/C InstallPromoBorders -noPromo -i ";
          bSuccess = CreateLocalProcess(FILECOPY_CMD, String.Format("{0} {1}", arg1, TMP_PATH), true);
          _logger.LogInfo("Step_UpgradeLocally - After CreateLocalProcess");
        }
      }
      catch (Exception ex)
      {
        bSuccess = false;
        _logger.LogErr(ex.ToString());
      }

      if (!bSuccess)
      {
        _currentShowChoices = eShowChoices.ExitOnly;
        lblMessage = _mm.GetTextString("MHU.Error.StartInstallLocally");
        _logger.LogWarn("Error starting upgrade locally");
      }
      return bSuccess;
    }


    /// <summary>
    /// Delete the temp files from both Host and Client
    /// </summary>
    /// <returns></returns>
    private bool Step_CleanupLocally()
    {
      // Removes TMP_PATH on this machine only. Each remote host deletes its own copy through the
      // RMDIR line of its install batch.
      _logger.LogInfo("Step_CleanupLocally - Start the cleanuup locally");
      bool bSuccess = true;

      LblMessage = _mm.GetTextString("MHU.CleaningFiles");

      try
      {
        //
        // erase the contents under the TMP_PATH
        //
        string arg1 = "/C rmdir /S /Q";
        bSuccess = CreateLocalProcess(FILECOPY_CMD, String.Format("{0} {1}", arg1, TMP_PATH), true);
        _logger.LogInfo("Step_CleanupLocally - After CreateLocalProcess");
        if (_localHostInfo.Slot != SLOT_APEX)
        {
          _hostInfoList[_localHostInfo.Hostname].Status = _mm.GetTextString("FormOutputProgress.StatusCompleted");
        }
      }
      catch (Exception ex)
      {
        bSuccess = false;
        _logger.LogErr(ex.ToString());
      }

      if (!bSuccess)
      {
        _currentShowChoices = eShowChoices.ExitOnly;
        lblMessage = _mm.GetTextString("MHU.ErrorInstallToKPK") + " " + _localHostInfo.Hostname;
        _logger.LogWarn("Error starting cleanup locally");
      }
      return bSuccess;
    }

    /// <summary>
    ///  
    /// </summary>
    /// <returns></returns>
    private bool Step_RunRemotely(string Remote_FILENAME)
    {
      // Each other host with AvailResult true gets the batch copied into its E$\KPM\Bin folder and
      // then started through WMI by file name.
      _logger.LogInfo("Step_RunRemotely - Running script on KPK");
      bool result = true;

      LblMessage =  _mm.GetTextString("MHU.PreparingKPK");

      string errHostname = "";
      TimeDurationLogger(null);
      int hostCount = 0;
      int totalHosts = _hostInfoList.Count;

      foreach (string key in _hostInfoList.Keys)
      {
        HostInfo info = (HostInfo)_hostInfoList[key];
        hostCount++;
        if (info.Slot != mySlot && info.AvailResult)
        {
          try
          {
            //
            // Set the HostName or Slot Box Status to 'Loading'
            //
            info.Status =  _mm.GetTextString("Loading");
            LblMessage =  _mm.GetTextStringSubst("MHU.PreparingKPK2", hostCount.ToString(), totalHosts.ToString());

              // this will copy the completed batch file
              try
              {
                  String sourcePath = Remote_FILENAME;
                  String destPath = String.Format(@"\\{0}\\{1}{2}", info.Hostname, KPK_BIN_R, Path.GetFileName(Remote_FILENAME));
                  _logger.LogInfo(String.Format("Copy {0} to {1}", sourcePath, destPath));
                  // A failed copy marks the host as an error but still goes on to the launch
                  // attempt below.
                  File.Copy(sourcePath, destPath, true);
              }catch( Exception ex)
              {
                  result = false;
                  info.Status = _mm.GetTextString("COMMON.ERROR");
                  _logger.LogErr(String.Format("{0}",ex.ToString()));
              }

              // and this will run the batch file copied over ( in try block to catch targetCD in use or KPK is offline )
              try
              {
                  int processId = CreateRemoteProcess(info.Hostname, Path.GetFileName(Remote_FILENAME), null);
                  // Only launch failures add the host name to errHostname. For example, with hosts
                  // B and C where the launch on C returns 0, errHostname becomes " C" and the step
                  // fails with Exit as the only choice.
                  if (processId <= 0)
                  {
                      result = false;
                      info.Status = _mm.GetTextString("COMMON.ERROR");
                      errHostname = errHostname + " " + info.Hostname;
                  }
              }catch( Exception ex)
              {
                  result = false;
                  info.Status = _mm.GetTextString("COMMON.ERROR");
                  _logger.LogErr(ex.ToString());
              }
          }
          catch (Exception ex)
          {
            result = false;
            info.Status = _mm.GetTextString("COMMON.ERROR");
            _logger.LogErr(ex.ToString());
          }
        }
      }
      TimeDurationLogger("Prepare all KPKs");

      if (!result)
      {
        _currentShowChoices = eShowChoices.ExitOnly;
        LblMessage = _mm.GetTextString("MHU.ErrorInstallToKPK") + " " + errHostname;
        _logger.LogWarn("Error Running RunOnce script on:" + errHostname);
      }
      return result;
    }

    /// <summary>
    ///  
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    private bool CreateTextFile(string filename, List<string> lines)
    {
      // StreamWriter replaces any existing file of the same name. Any exception is logged and
      // gives false.
      bool bSuccess = true;
      try
      {
        TextWriter outFile = new StreamWriter(filename);
        foreach (string ln in lines)
          outFile.WriteLine(ln);
        outFile.Close();
      }
      catch (Exception ex)
      {
        _logger.LogErr(ex.ToString());
        bSuccess = false;
      }
      return bSuccess;
    }

    /// <summary>
    ///  
    /// </summary>
    /// <returns></returns>
    private List<string> CreateShutdownBlocked()
    {
      // The batch writes a line of text to blockingFile on the host that runs it. The path comes
      // from this machine's configuration.
      List<string> lines = new List<string>();
      lines.Add("@echo off");
      lines.Add(string.Format("echo Blocking Shutdown > {0}" , blockingFile));
      lines.Add(" ");
      return lines;
    }

    /// <summary>
    ///  
    /// </summary>
    /// <returns></returns>
    private List<string> CreateRunRemoteInstall()
    {
      // The batch runs its commands in sequence, so the blocking file and the staging folder are
      // deleted only after installPromoBorders returns.
      List<string> lines = new List<string>();
      lines.Add("@echo off");
      lines.Add(string.Format("installPromoBorders.exe -noPromo -i {0} -installModule", TMP_PATH));
      lines.Add(" ");
      lines.Add(string.Format("del /Q /F {0}", blockingFile));
      lines.Add(string.Format("RMDIR /Q /S {0}", TMP_PATH));
      return lines;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private List<string> CreateRunRemoteModule()
    {
      // Builds a two-line batch that runs InstallModuleApp against TMP_PATH.
      List<string> lines = new List<string>();
      lines.Add("@echo off");
      lines.Add(string.Format("InstallModuleApp -InstallRemovable {0}", TMP_PATH));
      return lines;
    }

    /// <summary>
    /// A null or empty description sets the start mark; any other text logs the time elapsed since
    /// the last mark. For example, a mark at 10:00:00.000 and a call at 10:01:02.500 log 0h 1m 2s
    /// 500ms. TimeSpan.Hours runs from 0 to 23, so whole days are not shown.
    /// </summary>
    private void TimeDurationLogger(string stepDescription)
    {
      if (String.IsNullOrEmpty(stepDescription))
      {
        stepDurationStartTime = System.DateTime.Now;
      }
      else
      {
        TimeSpan ts = System.DateTime.Now - stepDurationStartTime;
        _logger.LogInfo(String.Format("TIMED STEP: [{0}h {1}m {2}s {3}ms] [{4}]", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds, stepDescription));
      }
    }
    #endregion files and file copies
  }
  }
