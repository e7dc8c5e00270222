// Stand-in for UniRx's Unit (the value-less notification type).
using System;

namespace UniRx {
    /// <summary>
    /// ToString gives the type name here, whereas UniRx's gives "()".
    /// </summary>
    public struct Unit : IEquatable<Unit> {
        public static readonly Unit Default = new Unit();

        public bool Equals(Unit other) {
            return true;
        }

        public override bool Equals(object obj) {
            return obj is Unit;
        }

        public override int GetHashCode() {
            return 0;
        }
    }
}
