/*
 * Serializable record of one message's fields, kept as plain public fields.
 */
using UnityEngine;

[System.Serializable]
public class MessageInfo
{
    public int mid;

    public int message_type;
    public int message_form;

    public string sender;
    public string fb_uid;
    public string name;
    public string fname;
}
