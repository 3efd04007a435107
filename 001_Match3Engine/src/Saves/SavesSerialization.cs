/*
 * The save's text form. Write gives SavesData as JSON (enums as numbers, no class names); Read takes
 * such JSON back. Read also takes the saves of older games: a JSON object without the current
 * format's "v" member is a flat save of version "Version" (1 when absent), whose progress
 * ("Progress", ProgressBlock's fields) and boosters (read by SaveSerializerV1, V2 or V3 as the
 * version says) are moved into a new SavesData. A save of a newer format than this game knows, or
 * text that is no JSON object, is a SavesFormatException.
 */
using System;
using System.Collections.Generic;
using GameDevWare.Serialization;
using GameDevWare.Serialization.Serializers;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// LocalStorage.Load catches this type to set the unreadable file aside as data.json.bad and start
/// a new player's save, so any failure meant to be handled that way must be raised as this
/// exception.
/// </summary>
public class SavesFormatException : Exception
{
    public SavesFormatException(string message, Exception inner = null)
        : base(message, inner)
    {
    }
}

public static class SavesSerialization
{
    public const string VersionMember = "v";
    public const string LegacyVersionMember = "Version";

    public static SerializationContext CreateContext()
    {
        // Write and Read both use this context, so enums written as numbers are read back as
        // numbers.
        return new SerializationContext
        {
            Options = SerializationOptions.SuppressTypeInformation,
            EnumSerializerFactory = enumType => new EnumNumberSerializer(enumType)
        };
    }

    public static string Write(SavesData data)
    {
        if (data == null)
            throw new ArgumentNullException("data");
        // UpdateData stamps Version with CurrentVersion, so the text always carries "v" and Read
        // never treats it as an old flat save.
        data.UpdateData();
        return Json.SerializeToString(data, CreateContext());
    }

    public static SavesData Read(string text)
    {
        JSONNode root;
        try
        {
            root = JSONNode.Parse(text);
        }
        catch (Exception e)
        {
            throw new SavesFormatException("The save is not JSON: " + e.Message, e);
        }
        var cls = root as JSONClass;
        if (cls == null)
            throw new SavesFormatException("The save is not a JSON object.");
        // A JSON object without "v" is taken as a save of an older game and rebuilt by Migrate.
        if (cls[VersionMember] == null)
            return Migrate(cls);
        int version = cls[VersionMember].AsInt;
        // A save written by a newer game, say "v": 5 against CurrentVersion 4, is refused rather
        // than read with members this game doesn't know.
        if (version > SavesData.CurrentVersion)
            throw new SavesFormatException(string.Format("The save's format {0} is newer than this game's ({1}).", version, SavesData.CurrentVersion));
        SavesData data;
        try
        {
            // The text is parsed a second time here, by the serializer, to build SavesData; the
            // first parse only checked its shape and version.
            data = Json.Deserialize<SavesData>(text, CreateContext());
        }
        catch (Exception e)
        {
            throw new SavesFormatException("The save can't be read: " + e.Message, e);
        }
        if (data == null)
            throw new SavesFormatException("The save is empty.");
        // Fills in any block the save left out, so callers can rely on every block being non-null.
        data.ApplyData();
        return data;
    }

    // The booster format of an old save's version.
    public static ISaveSerializer GetLegacySerializer(int version)
    {
        switch (version)
        {
            case 1:
                return new SaveSerializerV1();
            case 2:
                return new SaveSerializerV2();
            case 3:
                return new SaveSerializerV3();
            default:
                throw new SavesFormatException(string.Format("No reader for old saves of version {0}.", version));
        }
    }

    private static SavesData Migrate(JSONClass cls)
    {
        // A missing "Version" means 1; "Version": 3 picks SaveSerializerV3, and 4 or more reaches
        // the default case of GetLegacySerializer and throws before anything is built.
        int version = cls[LegacyVersionMember] == null ? 1 : cls[LegacyVersionMember].AsInt;
        var serializer = GetLegacySerializer(version);
        // The constructor already calls ApplyData, so Progress and the other blocks exist to copy
        // into; unlike CreateNew, nothing is set to now, and CreateTime comes only from the old
        // progress.
        var data = new SavesData();
        var progress = cls["Progress"];
        if (progress != null)
            CopyProgress(JsonUtility.FromJson<ProgressBlock>(progress.ToString()), data.Progress);
        var scene = cls["LastScene"];
        if (scene != null && !string.IsNullOrEmpty(scene.Value))
            data.LastScene = scene.Value;
        try
        {
            // AddBoosters adds to the count already held, so two entries of one type add up, and a
            // total below zero is stored as 0.
            foreach (var booster in serializer.ReadBoosters(cls))
                data.AddBoosters(booster.Key, booster.Value);
        }
        catch (ArgumentException e)
        {
            // Wrapping the ArgumentException lets LocalStorage treat a bad booster list like any
            // other unreadable save.
            throw new SavesFormatException("The old save's boosters can't be read: " + e.Message, e);
        }
        Debug.Log(string.Format("Saves: a save of version {0} was moved to version {1}", version, SavesData.CurrentVersion));
        return data;
    }

    private static void CopyProgress(ProgressBlock old, ProgressData progress)
    {
        if (old == null)
            return;
        progress.Hearts = old.Hearts;
        progress.Coins = old.Coins;
        progress.Stars = old.Stars;
        progress.Match3Level = old.Match3Level;
        progress.Match3LevelStarted = old.Match3LevelStarted;
        progress.WaitingForNextHeart = old.WaitingForNextHeart;
        progress.NextHeartRecoveryTime = old.NextHeartRecoveryTime;
        progress.SaveTime = old.SaveTime;
        // LastUpdateTime is not saved, so it starts from the old save's SaveTime, as it would for
        // a save read in the current format.
        progress.LastUpdateTime = old.SaveTime;
        progress.WinningStreak = old.WinningStreak;
        progress.LosingStreak = old.LosingStreak;
        progress.UsedMessegesEver = old.UsedMesseges;
        progress.InviteFriendsAttemtsCount = old.InviteFriendsAttemts;
        progress.LastLevelWithInviteFriends = old.LastLevelWithInviteFriends;
        progress.LastLevelWithFacebookReminder = old.LastLevelWithFacebookReminder;
        progress.FacebookReminderAttemtsCount = old.FacebookReminderAttemtsCount;
        // Some old field names differ from the new ones: LevelsRow becomes LevelsInRowWithOutFail,
        // EverFbLogin becomes EverLoginToFacebook, and UsedMesseges becomes UsedMessegesEver.
        progress.LevelsInRowWithOutFail = old.LevelsRow;
        progress.LastLevelCompleted = old.LastLevelCompleted;
        progress.EverLoginToFacebook = old.EverFbLogin;
        progress.EverClickRateUs = old.EverClickRateUs;
        progress.EverClickFollowUs = old.EverClickFollowUs;
        progress.FollowUsAttempts = old.FollowUsAttempts;
        progress.RateUsAttempts = old.RateUsAttempts;
        progress.LastLevelWithFollowUs = old.LastLevelWithFollowUs;
        progress.LastLevelWithRateUs = old.LastLevelWithRateUs;
        progress.CreateTime = old.CreateTime;
        progress.PlayDuration = old.PlayDuration;
        progress.SignInCount = old.SignInCount;
        progress.AdsViews = old.AdsViews;
        progress.InviterSocialId = old.InviterSocialId;
    }
}
