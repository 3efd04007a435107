/*
 * Plain story photo data whose sprite name is simply its id.
 */
using System;

public class StoryPhoto
{
    public string Id { get; set; }
    public bool Unlocked { get; set; }
    public string TextKey { get; set; }
    public String SpriteName => Id;
}
