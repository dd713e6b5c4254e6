/*
 * Turns a DummyPoint value into its enum member name, which AvatarBone uses as a child object
 * name.
 */
using UnityEngine;
using System;

public class AvatarDefine
{
    static public String GetDummyPointName(DummyPoint dm_point)
    {
        return dm_point.ToString();
    }
}
