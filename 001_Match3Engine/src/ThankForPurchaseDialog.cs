/*
 * Empty BaseDialog subclass; all behavior is inherited unchanged.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class ThankForPurchaseDialog : BaseDialog
{
}
