/*
 * Empty class, which OceanEffectManager's m_effectDic stores by string key.
 */
using UnityEngine;

public class OceanEffectElement
{

}
