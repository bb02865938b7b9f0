using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;   // State

// Use to get to the gating and device (status) alarms
using ALARMOBJECTSLib;                              
using BravoNex;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.OrderAccessor;
using Velneto.RetailPlatform.Pricing;

namespace Velneto.DPS.AppObjects
{
public class TaskTimeEstimator : ITaskTimeCalculatorSupport
  {
    public struct PredecessorTaskData
    {
      public string predecessorTaskNames;
      public string predecessorTaskHelperName;
    }
    public struct TTCEntry
    {
      public ITaskTimeCalculator ttcObj;
      public bool taskTimesAccrueOverOrders;
      public PredecessorTaskData predecessorTaskData;
    }

    const string _CFG_TASK_NAME_TO_TASK_TIME_CALC_MAP_PATH = @"LabMgrSettings\TaskNameToTaskTimeCalculatorsMap";      // base location in the registry
    const string _CFG_PREDECESSOR_TASK_HELPERS_MAP_PATH = @"LabMgrSettings\PredecessorTaskHelpersMap";
    const string _CFG_TASK_TIME_CALC_TYPE_INFO_VALUE_NAME = "TypeInfo";
    const string _CFG_TASK_NAME_VALUE_NAME ="TaskName";
    const string _CFG_PREDECESSOR_TASK_HELPER_TYPE_INFO_VALUE_NAME = "PredecessorTaskHelperTypeInfo";
    const string _CFG_PREDECESSOR_TASK_HELPER_NAME_VALUE_NAME = "PredecessorTaskHelperName";
    const string _CFG_TASK_TIMES_ACCRUE_OVER_ORDERS_VALUE_NAME = "TaskTimesAccrueOverOrders";
    const string _CFG_PREDECESSOR_TASKS_DATA_KEY_NAME = "PredecessorTasksData";
    const string _CFG_PREDECESSOR_TASK_NAMES_VALUE_NAME = "PredecessorTaskNames";

    // Initialization values/objects
    LoggingHelper _eventLogger;
    Dictionary<string, TTCEntry> _taskNameToTaskTimeCalcMap = null;                                  // task name to the task time calculator (and data) object
    Dictionary<string, object> _predecessorTasksHelpersMap = null;
    
    // Objects that change on a per order basis
    Velneto.RetailPlatform.LabMgr.IOrderData _currentOrder = null;

    
    public TaskTimeEstimator()
    {    
      _eventLogger = new LoggingHelper("TaskTimeEstimator");
    } // TaskTimeEstimator


    public bool Init()
    {
      bool retVal = false;

      try
      {
        // Create the task time calculators that we're going to use (this only happens once)

        // Task time calculators are responsible for computing the completion time for a specific stage of part of a stage 
        //  for an order.

        // The data that drives what time calculators are used is stored in the registry in the following key.
        // 
        // LabMgrSettings/TaskNameToTaskTimeCalculatorsMap/...
        //    Each sub key of the above key corresponds to a task name whose completion time an object will calculate.  Each 
        //      sub key points to a series of values that make up the necassary data in order to create and initalize the 
        //      respective time ciculator object.

        // Create the task name to task time calculator objects from the entries stored in the registry
        retVal = SetupTaskTimeCalculators();
        if (retVal)
        {
          // Create the mapping from task name to the object that does any necassary work to identify the predecessor task(s)
          //  that preceed a certain stage for an order.

          // The data that drives what predecessor task helpers are used is stored in the registry in the following key.
          // 
          // LabMgrSettings/PredecessorTaskHelpersMap/...
          //    Each sub key of the above key corresponds to a predecessor task helper we desire to create and obtain.   
          //      Each sub key points to a series of values that make up the necassary data in order to create and initalize the 
          //      respective predecessor task helper object.
          retVal = SetupPredecessorTaskHelpers();
            if (!retVal)
            {
            _eventLogger.LogErr("Init - could not create the list of predecessor task objects");
          }
        }
        else
        {
          _eventLogger.LogErr("Init - could not create a list of the TTCs to use");
        } // if was able to add the list of task time calculators

      } // try
      catch (Exception e)
      {
        _eventLogger.LogErr("Init - exception during processing, message = " + e.ToString());
        retVal = false;
      } // catch

      return retVal;
    } // Init


    public bool OrderToEvaluate(int orderID)
    {
      bool retVal = false;

      try
      {
        // See if there is a current order selected for evaluation
        //  If yes, then we need to call DoneWithOrder on TTCs for the current order since we're done 
        //    with it and are starting a new one
        if (_currentOrder != null && orderID != _currentOrder.OrderId)
        {
          DoneWithOrder();
        } // if there was an previous order and it's different from this new order

        // Create a new order object if we don't have one yet
        if (_currentOrder == null)
        {
          _currentOrder = new OrderData();
          _currentOrder.OrderId = orderID;
          _currentOrder.OrderAccessor = new DatabaseOrderAccessor(orderID);     // create the order accessor and set into the order object

          retVal = AddOrderToTTCs(_currentOrder);
        } // if there isn't a previous order currently being evaluated
        else
        {
          retVal = true;    // no errors in processing on this pass
        }

      } // try
      catch (Exception e)                    // catch the known exceptions and log them
      {
        _eventLogger.LogErr("TimeForTasks - exception during processing, message = " + e.ToString());
        retVal = false;
        _currentOrder = null;
      }// catch

      return retVal;    
    } // OrderToEvaluate

    public int TimeForTasks(string[] tasksToEstimate)
    {
        int retVal = 0;   // in minutes

        // See if the caller didn't tell us what order to evaluate
        // 
        // NOTE: We don't have any knowledge of what COM objects each TTC is talking to.  The TTC talks to a src code file
        //       which talks to a COM objects.  So when we call ComputeOrderCompletionTimeForTask for a specific order and task
        //       we don't have to do anything special to direct it to the current COM objects that observe the order since that
        //       is done at a lower level in the code (by other src files, COM objects and RCS).
        if (_currentOrder == null)
      {
            _eventLogger.LogWarn("TimeForTasks - no current order is defined to evaluate");
            return 0;
      }

      try
      {
          // Loop through each task in the array of tasks to get the total time to the request task that the caller passed in
        foreach (string currentTask in tasksToEstimate)
        {
              // Set defaults
              int timeForTask = 0;

              // See if we have a TTC for the specified task time stage
              if (_taskNameToTaskTimeCalcMap.ContainsKey(currentTask))
              {
        try
        {
                  // Have the current task time calculator amend the total time predicted that it's completion time is already taken
                  //  care of for the current order
                  ITaskTimeCalculator currentTTC = _taskNameToTaskTimeCalcMap[currentTask].ttcObj;
                  if (!currentTTC.ComputeOrderCompletionTimeForTask(_currentOrder.OrderId, _currentOrder.OrderAccessor, ref timeForTask))
                    {
                    // We may not have a way of getting the next hop manager so entertain that it failed and don't consider it an exception
                        _eventLogger.LogWarn("TimeForTasks - the request for the task completion time to TTC for task = {0} failed for order ID = {1}", currentTask, _currentOrder.OrderId);
                    timeForTask = 0;
                  } // if call to get the task completion time somehow failed
        }
        catch (Exception ex)
        {
                  _eventLogger.LogErr("CalculateOrderCompletionTime - exception calling ComputeOrderCompletionTimeForTask on TTC for task = {0}, message = {1}", currentTask, ex);
                  timeForTask = 0;
                } // catch
        } // if there is a TTC for the current task
              else  // there is no TTC for the specified task
              {
                  timeForTask = 0;
              } // else there is no TTC for the specified task
              
              // Update the total time we've determined so far
              retVal += timeForTask;
        } // foreach task in the list of tasks that we're supposed to estimate

      } // try
      catch (Exception e)
      {
        _eventLogger.LogErr("TimeForTasks - exception during processing, message = " + e.ToString());
        retVal = 0;
      }

      return retVal;
    } // TimeForTasks


    public bool DoneWithOrder()
    {
      bool retVal = false;

      try
      {
        // See if we've run data through the TTCs for the current order
        if (_currentOrder != null)
        {
          // Clear the data for the current order from the TTCs
          retVal = RemoveOrderFromTTCs(_currentOrder);
          _currentOrder = null;
        } // if current order is set
        else
        {
          retVal = true;    // nothing to do
        }
      } // try
      catch (Exception e)                    // catch the known exceptions and log them
      {
        _eventLogger.LogErr("DoneWithOrder - exception during processing, message = " + e.ToString());
        retVal = false;
      }// catch

      return retVal;
    } // DoneWithOrder
    
    
    bool SetupTaskTimeCalculators()
    {
      bool retVal = false;      
      try
      {
      // Init the internal list of task time calculators
        _taskNameToTaskTimeCalcMap = new Dictionary<string, TTCEntry>();
        
        string ttcCfgDataPath = _CFG_TASK_NAME_TO_TASK_TIME_CALC_MAP_PATH;     // first sub node
        if (Cfg.KeyExists(ttcCfgDataPath))
        {
          // Get the second level key names (under the base path)
          string[] ttcCfgDataKeys = Cfg.GetSubKeyNames(ttcCfgDataPath);
          foreach (string cfgDataKey in ttcCfgDataKeys)
          {
            // Build the full path to the section/sub key
            string subNodePath = ttcCfgDataPath + "\\" + cfgDataKey;

            // Get the config data for a new task time calculator
            string typeInfo = Cfg.GetString(subNodePath, _CFG_TASK_TIME_CALC_TYPE_INFO_VALUE_NAME);
            string taskName = Cfg.GetString(subNodePath, _CFG_TASK_NAME_VALUE_NAME);

            // See if the we don't already have a mapping for the task (shouldn't be)            
            if (!_taskNameToTaskTimeCalcMap.ContainsKey(taskName))
            {
              try
              {
				Type aProcessingOverrideCommandType = System.Type.GetType(typeInfo);

                // See if we got the type
                if (null != aProcessingOverrideCommandType)
                {
                  // Create an instance of the type
                  object o = Activator.CreateInstance(aProcessingOverrideCommandType);
                  ITaskTimeCalculator ttcObj = o as ITaskTimeCalculator;

                  // See if the object implements the task time calculator interface
                  if (null != ttcObj)
                  {
                    // Get the remaining data needed to set the object up to use                    
                    bool ttAccrues = Cfg.GetBool(subNodePath, _CFG_TASK_TIMES_ACCRUE_OVER_ORDERS_VALUE_NAME, true);

                    // See if this node has predecessor task(s) data as well
                    TTCEntry ttcEntry;
                    ttcEntry.ttcObj = ttcObj;
                    ttcEntry.taskTimesAccrueOverOrders = ttAccrues;
                    string predecessorTasksDataPath = subNodePath + "\\" + _CFG_PREDECESSOR_TASKS_DATA_KEY_NAME;
                    ttcEntry.predecessorTaskData = new PredecessorTaskData();
                    if (Cfg.KeyExists(predecessorTasksDataPath))
                    {
                      ttcEntry.predecessorTaskData.predecessorTaskNames = Cfg.GetString(predecessorTasksDataPath, _CFG_PREDECESSOR_TASK_NAMES_VALUE_NAME);
                      ttcEntry.predecessorTaskData.predecessorTaskHelperName = Cfg.GetString(predecessorTasksDataPath, _CFG_PREDECESSOR_TASK_HELPER_NAME_VALUE_NAME);
                    } // if predecessor tasks data key exists
                    else
                    {
                      ttcEntry.predecessorTaskData.predecessorTaskNames = null;
                      ttcEntry.predecessorTaskData.predecessorTaskHelperName = null;
                    } // else there is no key for the predecessor tasks data
                    
                    // Initalize the task time calculator
                    if (ttcObj.Init(taskName))
                    {
                      // Add the task time calculator object into the list
                      _taskNameToTaskTimeCalcMap.Add(taskName, ttcEntry);
                    } // if there aren't any problems initing the object
                    else
                    {
                      _eventLogger.LogErr("SetupTaskTimeCalculators - Calling Init() on the task time calculator with name = " + taskName + " failed");
                    }
                  } // if the object implements the interface
                  else
                  {
                    _eventLogger.LogErr("SetupTaskTimeCalculators - The type data = " + typeInfo + " is not for a class that implements the ITaskTimeCalculator interface");
                  } // else the object doesn't implement the interface
                } // if we have the type
                                
              } // try
              catch (Exception e)
              {
                _eventLogger.LogErr("SetupTaskTimeCalculators - Exception processing the type data = " + typeInfo + " for task name = " + taskName + ", exception = " + e);
              } // catch                
            } // if the current TTC isn't already present in the list
            else
            {
              _eventLogger.LogErr("SetupTaskTimeCalculators - The type name = " + taskName + " already exists in the task name to task time calculators list");
            } // else it is already present            
          } // foreach TTC entry in the registry
          
          retVal = true;
        } // if the base path for the TTCs exists
        else
        {
          _eventLogger.LogErr("SetupTaskTimeCalculators - The XML config key '{0}' doesn't exist.", ttcCfgDataPath);
          retVal = false;
        }
      } // try
      catch (Exception e)
      {
        _eventLogger.LogErr("SetupTaskTimeCalculators - Failed to load config data.\n{0}", e);
        retVal = false;
      } // catch

      return retVal;
    } // SetupTaskTimeCalculators
    

    bool SetupPredecessorTaskHelpers()
    {
      bool retVal = false;
      try
      {
        // Init the internal list of predecessor task helpers
        _predecessorTasksHelpersMap = new Dictionary<string, object>();

        string cfgDataPath = _CFG_PREDECESSOR_TASK_HELPERS_MAP_PATH;     // first sub node
        if (Cfg.KeyExists(cfgDataPath))
        {
          // Get the second level key names (under the base path)
          string[] cfgDataKeys = Cfg.GetSubKeyNames(cfgDataPath);
          foreach (string cfgDataKey in cfgDataKeys)
          {
            // Build the full path to the section/sub key
            string subNodePath = cfgDataPath + "\\" + cfgDataKey;

            // Get the config data for a new predecessor task helper
            string typeInfo = Cfg.GetString(subNodePath, _CFG_PREDECESSOR_TASK_HELPER_TYPE_INFO_VALUE_NAME);
            string predecessorTaskHelperName = Cfg.GetString(subNodePath, _CFG_PREDECESSOR_TASK_HELPER_NAME_VALUE_NAME);

            // See if the we don't already have a mapping for the task (shouldn't be)            
            if (!_predecessorTasksHelpersMap.ContainsKey(predecessorTaskHelperName))
            {
              try
              {
Type aPredecessorTaskHelperType = System.Type.GetType(typeInfo);

              // See if we got the type
              if (null != aPredecessorTaskHelperType)
              {
                // Create an instance of the type
                object o = Activator.CreateInstance(aPredecessorTaskHelperType);
                IPredecessorTaskHelper predecessorTaskHelperObj = o as IPredecessorTaskHelper;

                // See if the object implements the predecessor task helper interface
                if (null != predecessorTaskHelperObj)
                  {
                    // Initalize the predecessor task helper                  
                    if (predecessorTaskHelperObj.Init(subNodePath))
                  {
                      // Add the predecessor task helper object into the list
                      _predecessorTasksHelpersMap.Add(predecessorTaskHelperName, o);
                  } // if there aren't any problems initing the object
                  else
                  {
                      _eventLogger.LogErr("SetupPredecessorTaskHelpers - Calling Init() on the predecessor task helper with name = " + predecessorTaskHelperName + " failed");
                  }
                }
                  else
                  {
                    _eventLogger.LogErr("SetupPredecessorTaskHelpers - The type data = " + typeInfo + " is not for a class that implements the IPredecessorTaskHelper interface");
                }
                }
                else
                {
                  _eventLogger.LogErr("SetupPredecessorTaskHelpers - The type data (" + typeInfo + ") could not be used to create a Type object");
                } // else we don't have the type
              } // try
              catch (Exception e)
              {
                _eventLogger.LogErr("SetupPredecessorTaskHelpers - Exception processing the type data = " + typeInfo + " for predecessor task name = " + predecessorTaskHelperName + ", exception = " + e);
              } // catch                
            } // if the current task helper isn't already present in the list
            else
            {
              _eventLogger.LogErr("SetupPredecessorTaskHelpers - The predecessor task helper with name = " + predecessorTaskHelperName + " already exists in the task name to predecessor task helpers list");
            } // else it is already present            
          } // foreach predecessor task helper entry in the registry

          retVal = true;
        } // if the base path for the predecessor tasks exists
        else
        {
          _eventLogger.LogErr("SetupPredecessorTaskHelpers - The XML config key '{0}' doesn't exist.", cfgDataPath);
          retVal = false;
        }
      } // try
      catch (Exception e)
      {
        _eventLogger.LogErr("SetupPredecessorTaskHelpers - Failed to load config data.\n{0}", e);
        retVal = false;
      } // catch

      return retVal;
    } // SetupPredecessorTaskHelpers


    // Refer to the header of the ITaskTimeCalculator class for more info on how the LabMgr is trying to use the various 
    //  TTCs when in the context of the LM
    bool AddOrderToTTCs(IOrderData orderData)
    {
      bool retVal = false;
      
      try
      {
      // Loop through the current list of TTCs and add the order to each individually
        foreach (KeyValuePair<string, TTCEntry> entry in _taskNameToTaskTimeCalcMap)
      {
          entry.Value.ttcObj.AddOrder(orderData);
      }          

        // Add the order ID to the OrderIdentification class so that the predecessor task helper objects can operate on a set of
      //  orders that the LM really cares about.  This can be consulted by the 
      //  predecessor task helper objects when they need to relate one orders time to another.
        OrderIdentification.AddOrderId(orderData.OrderId);

        retVal = true;      // everything worked

      } // try
    catch (Exception e)                    // catch the known exceptions and log them
      {
      _eventLogger.LogErr("AddOrderToTTCs - Exception when adding the order with ID = " + orderData.OrderId + " to the TTC and OrderIdentification objects, message = " + e);

      retVal = false;
    }// catch

    return retVal;
  } // AddOrderToTTCs
  

    // Refer to the header of the ITaskTimeCalculator class for more info on how the LabMgr is trying to use the various 
    //  TTCs when in the context of the LM
    bool RemoveOrderFromTTCs(IOrderData orderData)
  {
      bool retVal = false;

      try
      {
      // Loop through the current list of TTCs and remove the order from each individually
        foreach (KeyValuePair<string, TTCEntry> entry in _taskNameToTaskTimeCalcMap)
      {
          entry.Value.ttcObj.RemoveOrder(orderData.OrderId);
      }
        
        // Remove the order ID from the OrderIdentification class
        OrderIdentification.RemoveOrderId(orderData.OrderId);

      retVal = true;      // everything worked

    } // try
    catch (Exception e)                    // catch the known exceptions and log them
    {
      _eventLogger.LogErr("RemoveOrderFromTTCs - exception during processing, message = " + e);
      retVal = false;
    }// catch

    return retVal;
  } // RemoveOrderFromTTCs


    #region Implementation of ITaskTimeCalculatorSupport

     public List<IOrderData> OrdersList
     {
         get
         {
             List<IOrderData> retVal = null;
             try
             {
                 retVal = new List<IOrderData>();
                 retVal.Add(_currentOrder);
             }
             catch (Exception ex)
             {
                 _eventLogger.LogErr("OrdersList - exception creating the orders list, message = " + ex);
             }
             return retVal;
         }
     }
     #endregion Implementation of ITaskTimeCalculatorSupport

  } // class TaskTimeEstimator
} // namespace Velneto.DPS.AppObjects
