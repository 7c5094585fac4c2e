/*
 * Two plain serializable data holders: a named record with age and position, and a single flag.
 */
using UnityEngine;
using System;

[Serializable()]

public class Save
{
    public string name;
    public int age;
    public float x;
    public float y;
    public float z;
}

[Serializable()]

public class Save2
{
    public bool bol;
}
