/*
 * Singleton holding a plain list of dialogs; Add appends without checking for duplicates.
 */
using System.Collections.Generic;

using Assets.Scripts.Core;

 public class DialogsViewer : MonoSingleton<DialogsViewer> 
 {
     public List<BaseDialog> ListDialogs;

     public void Add(BaseDialog data)
     {
         ListDialogs.Add(data);
     }
 }
