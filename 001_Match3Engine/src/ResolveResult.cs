/*
 * Save conflict choice: keep the local saves or take the server saves.
 */
using UnityEngine;

public enum ResolveResult
{
    KeepLocalSaves,
    GetServerSaves
}
