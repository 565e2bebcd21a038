// Stand-in for Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): a plain int here.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        [SerializeField] int value;
        public static implicit operator ObscuredInt(int _value) => new ObscuredInt { value = _value };
        public static implicit operator int(ObscuredInt _value) => _value.value;
    }
}
