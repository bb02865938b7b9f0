using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using System.Xml;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.LabMgr;

namespace Velneto.PM.EnablerManagement
{
    public class MergeRecipe
    {
        /// <summary>
        /// Task element selector XPath
        /// </summary>
        private const string TaskSelector = "/recipe/task[@name='{0}']";

        /// <summary>
        /// Reads the Source recipe file and performs defined actions (Add / Remove)
        /// on the destination recipe file
        /// </summary>
        /// <param name="source">Full path and name of the source file</param>
        /// <param name="destinationRecipe">Full path and name of the destination file</param>
        public static void mergeRecipe(string source, string destinationRecipe)
        {
            LoggingHelper log = new LoggingHelper("MergeRecipe");
            log.LogInfo("Going to Try to merge {0} to {1}", source, destinationRecipe);

            if ((!File.Exists(source)) || (!File.Exists(destinationRecipe)))
            {
                log.LogErr("Either source or destination file does not exist");
                return;
            }

            try
            {
                //Load the source recipe and destination recipes in XmlDocument Objects
                XmlDocument sourceDoc = new XmlDocument();
                sourceDoc.Load(source);

                XmlDocument destDoc = new XmlDocument();
                destDoc.Load(destinationRecipe);

                // We are going to remove old merge 'predecessor' tasks and add the new ones
                // (always remove in case previous software override a lab-config change)
                // Technically, this should be done at Remove task time to avoid timing issues
                // but we will do it first to keep the code minimal
                if (!RemovePredecessorTasks(destinationRecipe, ref destDoc))
                {
                    log.LogErr("Call to RemovePredecessorTasks failed!");
                }

                // Perform "Remove" actions
                XmlNode removeNode = sourceDoc.DocumentElement.SelectSingleNode("Remove");
                if ((removeNode != null) && (removeNode.HasChildNodes == true))
                {
                    RemoveRecipeNodes(removeNode, ref destDoc);
                }

                // Perform "Add" actions
                XmlNode addNode = sourceDoc.DocumentElement.SelectSingleNode("Add");
                if ((addNode != null) && (addNode.HasChildNodes == true))
                {
                    AddRecipeNodes(addNode, ref destDoc);
                }

                // Perform "AddIfTasksExist" actions
                XmlNode addConditionallyNode = sourceDoc.DocumentElement.SelectSingleNode("AddIfTasksExist");
                if ((addConditionallyNode != null) && (addConditionallyNode.HasChildNodes == true))
                {
                    AddRecipeNodes(addConditionallyNode, ref destDoc, true);
                }

                File.SetAttributes(destinationRecipe, FileAttributes.Normal);

                //save the updated destination recipe
                destDoc.Save(destinationRecipe);

                // Add new predecessor tasks
                if (!AddPredecessorTasks(destinationRecipe, ref destDoc))
                {
                    log.LogErr("Call to AddPredecessorTasks failed!");
                }
            }
            catch (Exception)
            {
                log.LogErr("Could not merge the source file to the destination file");
            }
        }

        /// <summary>
        /// Adds the childelemnets of the addnode to the destination recipe
        /// </summary>
        /// <param name="addNodes">Add element XmlNode object</param>
        /// <param name="destDoc">Destination recipe file to be merged</param>
        private static void AddRecipeNodes(XmlNode addNodes, ref XmlDocument destDoc)
        {
            AddRecipeNodes(addNodes, ref destDoc, false);
        }

        /// <summary>
        ///  Adds the childelemnets of the addnode to the destination recipe
        /// </summary>
        /// <param name="addNodes">Add element XmlNode object</param>
        /// <param name="destDoc">Destination recipe file to be merged</param>
        /// <param name="conditional">Add "controlLlink" tasks only if both tasks exist</param>
        private static void AddRecipeNodes(XmlNode addNodes, ref XmlDocument destDoc, bool conditional)
        {
            //Add the tasks in the destination file(created tasks)             
            XmlNodeList newTasks = addNodes.SelectNodes("task");
            foreach (XmlNode newNode in newTasks)
            {
                //Create an xmlnode of xmldocument destination type and iterate through the existing task
                XmlNode nodeTo = destDoc.ImportNode(newNode, true);
                XmlNodeList existingTasks = destDoc.DocumentElement.SelectNodes("task");

                //If no tasks exist then add it at the start.
                if (existingTasks.Count == 0)
                {
                    //No tasks exist then add it at the start.
                    destDoc.DocumentElement.InsertBefore(nodeTo, destDoc.DocumentElement.FirstChild);
                }
                //Else check if the tasks already exist if not add it at the end.
                else if (!ExistInRecipe(nodeTo, existingTasks))
                {
                    destDoc.DocumentElement.InsertAfter(nodeTo, existingTasks[existingTasks.Count - 1]);
                }
            }

            //Add the controlLink tasks
            XmlNodeList controlLinkNew = addNodes.SelectNodes("controlLink");
            foreach (XmlNode clNodeNew in controlLinkNew)
            {
                // If "conditional" the tasks in the link must exist to add
                if (conditional == true)
                {
                    string sourceTask = clNodeNew.Attributes["source"].Value;
                    string targetTask = clNodeNew.Attributes["target"].Value;

                    string sourceSelector = string.Format(TaskSelector, sourceTask);
                    string targetSelector = string.Format(TaskSelector, targetTask);

                    XmlNode sourceNode = destDoc.DocumentElement.SelectSingleNode(sourceSelector);
                    XmlNode targetNode = destDoc.DocumentElement.SelectSingleNode(targetSelector);

                    // Make sure both tasks are valid
                    if ((sourceNode == null) || (targetNode == null))
                    {
                        continue;
                    }
                }

                XmlNode clNewToExixting = destDoc.ImportNode(clNodeNew, true);
                XmlNodeList clExixtingToCompare = destDoc.DocumentElement.SelectNodes("controlLink");

                //If no tasks exist then add it at the end.
                if (clExixtingToCompare.Count == 0)
                {
                    destDoc.DocumentElement.InsertAfter(clNewToExixting, destDoc.DocumentElement.LastChild);
                }
                //Else check if the tasks already exist if not add it at the end.
                else if (!ExistInRecipe(clNewToExixting, clExixtingToCompare))
                {
                    destDoc.DocumentElement.InsertAfter(clNewToExixting, clExixtingToCompare[clExixtingToCompare.Count - 1]);
                }

            }
        }

        /// <summary>
        /// Removed the childtasks of the removenode from the destination recipe
        /// </summary>
        /// <param name="removeNodes">Remove element node Task</param>
        /// <param name="destDoc">Destation recipe file to be merged</param>
        private static void RemoveRecipeNodes(XmlNode removeNodes, ref XmlDocument destDoc)
        {
            XmlNodeList removeTasks = removeNodes.SelectNodes("task");
            XmlNodeList existingTasks = destDoc.DocumentElement.SelectNodes("task");

            if (existingTasks.Count > 0)
            {
                foreach (XmlNode removeNode in removeTasks)
                {
                    XmlNode nodeTo = null;

                    //Checks if the tasks already exist in the XmlDocument of destination type and continue
                    //the loop till no nodes are found.
                    while (ExistInRecipe(removeNode, existingTasks, ref nodeTo))
                    {
                        destDoc.DocumentElement.RemoveChild(nodeTo);
                        existingTasks =
                        destDoc.DocumentElement.SelectNodes("task");
                    }
                }
            }

            //Remove controlLink tasks
            XmlNodeList controlLinkRemove = removeNodes.SelectNodes("controlLink");
            XmlNodeList controlLinkExisting = destDoc.DocumentElement.SelectNodes("controlLink");

            if (controlLinkExisting.Count > 0)
            {
                foreach (XmlNode controlLinkRemoveNode in controlLinkRemove)
                {
                    XmlNode nodeTo = null;

                    //Checks if the tasks already exist in the XmlDocument of destination type and continue
                    //the loop till no nodes are found.
                    while (ExistInRecipe(controlLinkRemoveNode, controlLinkExisting, ref nodeTo))
                    {
                        destDoc.DocumentElement.RemoveChild(nodeTo);
                        controlLinkExisting =
                        destDoc.DocumentElement.SelectNodes("controlLink");
                    }
                }
            }
        }

        /// <summary>
        /// Checks the existence of a node in a recipe
        /// </summary>
        /// <param name="node">Node to be searched for</param>
        /// <param name="recipe">Recipe to be searched in</param>
        /// <returns>True - If node exists in the recipe
        ///         False - If node does not exist in the recipe</returns>
        private static bool ExistInRecipe(XmlNode node, XmlNodeList recipe)
        {
            XmlNode nodeto = null;
            return ExistInRecipe(node, recipe, ref nodeto);
        }

        /// <summary>
        /// Takes the full node statement and checks for an exact match till 
        /// the first missmatch in the destination node that is recieved
        /// </summary>
        /// <param name="node">Full remove node right from the attributes to 
        /// alto the children elements</param>
        /// <param name="recipe">Destination node against which the node is to 
        /// be checked</param>
        /// <returns>Returns whether the node exists in the destination</returns>
        private static bool ExistInRecipe(XmlNode node, XmlNodeList recipe, ref XmlNode foundNode)
        {
            //Flag to find out the match with the nodes in the search list
            bool exists = false;

            //Get the attributes of the task to be removed or checked for existence in the destination recipe
            XmlAttributeCollection nodeattributes = node.Attributes;

            foreach (XmlNode aNode in recipe)
            {
                if (aNode.Attributes.Count == node.Attributes.Count)
                {
                    exists = true;
                    foreach (XmlAttribute nodeAttribute in nodeattributes)
                    {
                        string attribName = nodeAttribute.Name;
                        if (aNode.Attributes[attribName] == null
                            || nodeAttribute.Value != aNode.Attributes[attribName].Value)
                        {
                            //No match found needs checking from the next node
                            exists = false;
                            break;
                        }
                    }
                }
                if (exists)
                {
                    //All attributes matched allow adding to the xml
                    foundNode = aNode;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds back the predecessor task of the default recipe(if exists) identified by
        /// the PredecessorTaskMergeRecipe
        /// </summary>
        /// <param name="destinationRecipePath">Path to the destinationrecipe</param>
        /// <param name="destDoc">Destination Recipe XMLDOcument</param>
        /// <returns>returns if the predecessor task was added successfully</returns>
        private static bool AddPredecessorTasks(string destinationRecipePath, ref XmlDocument destDoc)
        {
            bool returnValue = true;
            LoggingHelper logger = new LoggingHelper("MergeRecipe");
            logger.LogInfo("Adding predecessor task to recipe {0}", destinationRecipePath);

            try
            {
                // Qualify the path to the recipe fragment (XML)
                string preTaskRecipeFilePath = Cfg.GetString(EnablerConstants.enablerManagerCS, "PredecessorTaskMergeRecipe");
                if (!string.IsNullOrEmpty(preTaskRecipeFilePath))
                {
                    string absolutePath = PathAccessor.Qualify(preTaskRecipeFilePath.Trim());

                    // Import the predecessor task node(s)
                    XmlDocument preTaskRecipeDoc = new XmlDocument();
                    preTaskRecipeDoc.Load(absolutePath);
                    XmlNode addNode = preTaskRecipeDoc.DocumentElement.SelectSingleNode("Add");
                    if (addNode != null)
                    {
                        // We always assume that "Add" element has just one task
                        if (preTaskRecipeDoc.DocumentElement.SelectNodes("Add").Count > 1)
                        {
                            logger.LogWarn("AddPredecessors - there is more than one predecessor task defined in the predecessor merge recipe file");
                        }
                        AddRecipeNodes(addNode, ref destDoc);

                        // Save the updated destination recipe
                        File.SetAttributes(destinationRecipePath, FileAttributes.Normal);
                        destDoc.Save(destinationRecipePath);
                    }

                    // Find the name of the predecessor task that was added
                    string predecessorTaskName = GetPredecessorTaskName(addNode);
                    if (string.IsNullOrEmpty(predecessorTaskName))
                    {
                        logger.LogErr("AddPredecessors - could not get predecessor task name from file: " + absolutePath);
                        return false;
                    }

                    // Add controlLink(s) in the destation recipe
                    // This part is tricky as there can be multiple paths through the recipe,
                    // and we need to connect the new task to all starting nodes for those paths

                    // Get the collection of all tasks in the recipe
                    RecipeParser recipeParser = new RecipeParser();

                    if (!recipeParser.ParseRecipe(destinationRecipePath))
                    {
                        logger.LogErr("AddPredecessors:ProcessRecipeFile - could not parse recipe file = " + destinationRecipePath);
                        return false;
                    }

                    List<string> recipeTasks = recipeParser.TasksInRecipe();
                    List<List<string>> recipePaths = recipeParser.PathsForRecipe();

                    List<string> tasksToLinkNames = new List<string>();
                    foreach (List<string> recipePath in recipePaths)
                    {
                        // Do not link if this is the new task path!
                        if (recipePath[0].Equals(predecessorTaskName))
                        {
                            continue;
                        }

                        for (int i = 0; i < recipePath.Count; i++)
                        {
                            if (!recipeTasks.Contains(recipePath[i]))
                            {
                                continue;
                            }
                            else
                            {
                                if (tasksToLinkNames.Contains(recipePath[i]))
                                {
                                    break;
                                }
                                tasksToLinkNames.Add(recipePath[i]);
                                break;
                            }
                        }
                    }

                    // Create controlLink elements to connect predecessor task to the rest of the recipe
                    foreach (string succNodeName in tasksToLinkNames)
                    {
                        XmlElement controlLinkElem = destDoc.CreateElement("controlLink");
                        XmlAttributeCollection attributes = controlLinkElem.Attributes;
                        XmlAttribute source = destDoc.CreateAttribute("source");
                        source.Value = predecessorTaskName;
                        attributes.Append(source);
                        XmlAttribute target = destDoc.CreateAttribute("target");
                        target.Value = succNodeName;
                        attributes.Append(target);
                        XmlNodeList controlLinkElems = destDoc.DocumentElement.SelectNodes("task");
                        if (controlLinkElems.Count == 0)
                        {
                            destDoc.DocumentElement.AppendChild(controlLinkElem);
                        }
                        else
                        {
                            destDoc.DocumentElement.InsertAfter(controlLinkElem, controlLinkElems[controlLinkElems.Count - 1]);
                        }
                    }

                    // Save the updated destination recipe
                    File.SetAttributes(destinationRecipePath, FileAttributes.Normal);
                    destDoc.Save(destinationRecipePath);
                }
            }
            catch (Exception e)
            {
                logger.LogErr("AddPredecessors: exception during processing, exception = " + e);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Removes the predecessor task of the default recipe(if exists) identified by
        /// the PredecessorTaskMergeRecipe
        /// </summary>
        /// <param name="destinationRecipePath">Path to the destinationrecipe</param>
        /// <param name="destDoc">Destination Recipe XMLDOcument</param>
        /// <returns>returns if the predecessor task was removed successfully</returns>
        private static bool RemovePredecessorTasks(string destinationRecipePath, ref XmlDocument destDoc)
        {
            bool returnValue = true;
            LoggingHelper logger = new LoggingHelper("MergeRecipe");
            logger.LogInfo("Removing predecessor tasks from recipe {0}", destinationRecipePath);
            try
            {
                // Qualify the path to the recipe fragment (XML)
                string preTaskRecipeFilePath = Cfg.GetString(EnablerConstants.enablerManagerCS, "PredecessorTaskMergeRecipe");

                if (!string.IsNullOrEmpty(preTaskRecipeFilePath))
                {
                    string absolutePath = PathAccessor.Qualify(preTaskRecipeFilePath.Trim());

                    // Import the predecessor task node(s)
                    XmlDocument preTaskRecipeDoc = new XmlDocument();
                    preTaskRecipeDoc.Load(absolutePath);
                    XmlNode addNode = preTaskRecipeDoc.DocumentElement.SelectSingleNode("Add");

                    // Find the name of the predecessor task that was added
                    string predecessorTaskName = GetPredecessorTaskName(addNode);
                    if (string.IsNullOrEmpty(predecessorTaskName))
                    {
                        logger.LogErr("AddPredecessors - could not get predecessor task name from file: " + absolutePath);
                        return false;
                    }

                    // Find controlLink(s) fo the predecessor task
                    XmlNodeList existingLinks = destDoc.DocumentElement.SelectNodes("controlLink");
                    if (existingLinks.Count > 0)
                    {
                        foreach (XmlNode aNode in existingLinks)
                        {
                            XmlNode nodeTo = null;

                            // Checks if the tasks already exist in the XmlDocument and
                            // remove all that are found - the list changes after each call
                            while (NodeWithSourceExistsInRecipe(predecessorTaskName, existingLinks, ref nodeTo))
                            {
                                destDoc.DocumentElement.RemoveChild(nodeTo);
                                existingLinks = destDoc.DocumentElement.SelectNodes("controlLink");
                            }
                        }
                    }
               }
            }
            catch (Exception e)
            {
                logger.LogErr("RemovePredecessorTasks: exception during processing, exception = " + e);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Takes the full node statement for an "Add" task and returns the
        /// name of the predecessor task
        /// </summary>
        /// <param name="addTaskNode">Full add node right from the attributes to 
        /// alto the children elements</param>
        /// <returns>Returns the name of the last task, or null if none is found</returns>
        private static string GetPredecessorTaskName(XmlNode addTaskNode)
        {
            string taskName = null;
            try
            {
                XmlNodeList taskList = addTaskNode.SelectNodes("task");
                if (taskList.Count > 0)
                {
                    XmlAttributeCollection nodeattributes = taskList[taskList.Count-1].Attributes;
                    foreach (XmlAttribute attribute in nodeattributes)
                    {
                        if (attribute.Name.Equals("name"))
                        {
                            taskName = attribute.Value;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                taskName = null;
            }
            return taskName;
        }

        /// <summary>
        /// Takes a task name and finds controlLink(s) where source attribute matches
        /// </summary>
        /// <param name="predecessorTaskName">Name of the task you are looking for in "source"</param>
        /// <param name="recipe">Destination node against which the node is to be checked</param>
        /// <returns>Returns whether the node exists in the destination</returns>
        private static bool NodeWithSourceExistsInRecipe(string predecessorTaskName, XmlNodeList recipe, ref XmlNode foundNode)
        {
            //Flag to find out the match with the nodes in the search list
            bool exists = false;

            //Get the attributes of the task to be deleted or checked for existence in the destination recipe
            foreach (XmlNode aNode in recipe)
            {
                // Does "source" exist and does it match the task name?
                if (aNode.Attributes["source"] != null && 
                    predecessorTaskName.Equals(aNode.Attributes["source"].Value))
                {
                    foundNode = aNode;
                    exists = true;
                    break;
                }
            }
            return exists;
        }
    }
}
