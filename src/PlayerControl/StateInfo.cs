using UnityEngine;

namespace PlayerControl
{
    /// <summary>
    /// Tracks a state of type T with its value from the previous frame; the two optional delegates
    /// map it to and from an int.
    /// </summary>
    public class StateInfo<T>
    {
        public delegate T GetState(int state);
        public delegate int GetStateInt(T state);

        //This will contain the current state
        public T curState;

        //This will contain the state from the previous frame
        public T prevState;

        //This will record when the switch happened
        public float timeSwitched = 0;

        //This will mark whether the state just switched (for use with one time setting bools)
        public bool isJustSwitched = false;

        public int stateNo;

        public GetState ConvertToState;
        public GetStateInt ConvertToInt;

        public StateInfo() { }

        public StateInfo(T state)
        {
            curState = state;
        }

        /// <summary>
        /// stateNo is an instance field starting at 0, so only this constructor leaves it at 1; the
        /// other constructors leave it at 0.
        /// </summary>
        public StateInfo(T state, GetStateInt ConvertToInt, GetState ConvertToState)
        {
            curState = state;
            this.ConvertToInt = ConvertToInt;
            this.ConvertToState = ConvertToState;
            stateNo++;
        }

        /// <summary>
        /// ConvertToInt must be assigned first, since a null delegate throws here.
        /// </summary>
        public int GetConvertedInt()
        {
            return ConvertToInt(curState);
        }

        public T GetConvertedState(int state)
        {
            return ConvertToState(state);
        }
    }
}
