/*
 * Serialized share configuration for one type: localization keys for the title and description,
 * and format strings that turn a share id into an image name and an image id.
 */
using System;
using UnityEngine.Serialization;

[Serializable]
public class SocialShareSettings
{
    //as FormerlySerializedAs is used, the old serialized name should be saved. Do not change.
    public SocialShareType type;
    [FormerlySerializedAs("fbTitleTmpl")]
    public string titleTmpl;
    [FormerlySerializedAs("fbDescTmpl")]
    public string descriptionTemplate;
    [FormerlySerializedAs("fbImgTmpl")]
    public string imageNameTemplate;
    public string imageIdFormat;
}
