/*
 * Serializable holder of manager names, which the constructor fills through Initialize with the
 * four SingleManager names in declaration order.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TheManager
{

    public List<string> allManagers = new List<string>();

    public TheManager()
    {
        Initialize();
    }

    #region Changing Priority of Manager Option
    //-----------------------------------------------Changing Priority of Managers-------------------------------------------//
    private enum SingleManager { CollectableManager, InteractableManager, HideAndSeekGameplay, ShooterGameplay }

    /// <summary>
    /// Appends without clearing, so a further call after construction leaves each name in the list
    /// twice.
    /// </summary>
    public void Initialize()
    {
        string[] defaultAll = { SingleManager.CollectableManager.ToString(), SingleManager.InteractableManager.ToString(), SingleManager.HideAndSeekGameplay.ToString(), SingleManager.ShooterGameplay.ToString() };
        for (int i = 0; i < defaultAll.Length; i++)
        {
            allManagers.Add(defaultAll[i]);
        }
    }
    public void ChangeOrderAll(List<string> newArangedList)
    {
    }
    #endregion

}
