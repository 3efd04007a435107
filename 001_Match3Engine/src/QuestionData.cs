/*
 * Serializable pair of keys for a question and its answer.
 */
using System;
using UnityEngine;

[Serializable]
internal struct QuestionData
{
    public string questionKey;
    public string answerKey;
}
