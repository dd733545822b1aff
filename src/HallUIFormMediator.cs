/*
 * PureMVC mediator for the hub form, registered under NAME. It subscribes to no notifications; on
 * any notification it finds and caches the HallUIForm component on the object named
 * HallUIForm(Clone).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
/// <summary>
/// 主界面中间层
/// </summary>
public class HallUIFormMediator : Mediator
{
    public new const string NAME = "HallUIFormMediator";
    public HallUIForm hallUIForm;
    public HallUIFormMediator() : base(NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> _NotificationList = new List<string>()
        {

        };

        return _NotificationList;
    }

    public override void HandleNotification(INotification notification)
    {
        GetHallFromMediator();

        string _name = notification.Name;

    }

    void GetHallFromMediator()
    {
        // The search runs again on each call until a component is found.
        if (this.hallUIForm == null)
        {
            this.hallUIForm = MainUtils.GetComponpet<HallUIForm>("HallUIForm(Clone)");
        }
    }
}
