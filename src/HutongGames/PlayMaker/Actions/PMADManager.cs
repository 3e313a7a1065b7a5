/*
 * A PlayMaker action that calls a method named in the editor on the AdManager object through
 * reflection and stores its return value. DoCache resolves the object, the MethodInfo and the
 * parameter list. DoMethodCall reuses them until the object no longer matches AdManager.Instance,
 * then rebuilds them. ErrorCheck runs the same lookup to validate the configured arguments and
 * result type.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory(ActionCategory.ScriptControl)]
    public class PMADManager : FsmStateAction {
        FsmObject behaviour;

        [Tooltip("Name of the method to call on the component")]
        public FsmString methodName;

        [Tooltip("Method paramters. NOTE: these must match the method's signature!")]
        public FsmVar[] parameters;

        [ActionSection("Store Result")]
        [Tooltip("Store the result of the method call.")]
        [UIHint(UIHint.Variable)]
        public FsmVar storeResult;

        [Tooltip("Repeat every frame.")]
        public bool everyFrame;

        Object cachedBehaviour;
        System.Type cachedType;
        System.Reflection.MethodInfo cachedMethodInfo;
        System.Reflection.ParameterInfo[] cachedParameterInfo;
        /// <summary>
        /// Sized in OnEnter and refilled on every call, so OnEnter must run before DoMethodCall.
        /// </summary>
        object[] parametersArray;
        string errorString;

        public override void OnEnter() {
            parametersArray = new object[parameters.Length];

            DoMethodCall();

            // Without everyFrame the call runs once on entry; with it, OnUpdate repeats the call
            // each frame.
            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate() {
            DoMethodCall();
        }

        void DoMethodCall() {
            // The cache is rebuilt whenever the held object differs from AdManager.Instance, which
            // includes the first call, when nothing is cached yet.
            if (cachedBehaviour != AdManager.Instance) {
                errorString = string.Empty;

                if (!DoCache()) {
                    Debug.LogError(errorString);
                    Finish();
                    return;
                }
            }

            object returnValue = null;

            if (cachedParameterInfo.Length == 0) {
                returnValue = cachedMethodInfo.Invoke(cachedBehaviour, null);
            }
            else {
                // Each FsmVar is refreshed before it is read, so the method receives current
                // variable values rather than the values from OnEnter.
                for (var i = 0; i < parameters.Length; i++) {
                    var fsmVar = parameters[i];
                    fsmVar.UpdateValue();
                    parametersArray[i] = fsmVar.GetValue();
                }

                returnValue = cachedMethodInfo.Invoke(cachedBehaviour, parametersArray);
            }

            // For a void method the stored value is null.
            storeResult.SetValue(returnValue);
        }

        bool DoCache() {
            // Without SettingData.Instance the object is found by a scene search; otherwise the
            // static instance is used.
            if (SettingData.Instance == null) {
                cachedBehaviour = Object.FindObjectOfType<AdManager>();
            } else {
                cachedBehaviour = AdManager.Instance;
            }
            if (cachedBehaviour == null) {
                errorString += "Behaviour is invalid!\n";
                Finish();
                return false;
            }
            cachedType = cachedBehaviour.GetType ();

            // GetMethod by name alone finds only a public method, and an overloaded name throws
            // AmbiguousMatchException.
            cachedMethodInfo = cachedType.GetMethod(methodName.Value);
            if (cachedMethodInfo == null) {
                errorString += "Method Name is invalid: " + methodName.Value + "\n";
                Finish();
                return false;
            }

            cachedParameterInfo = cachedMethodInfo.GetParameters();

            return true;
        }

        public override string ErrorCheck() {
            errorString = string.Empty;
            DoCache();

            if (!string.IsNullOrEmpty(errorString)) {
                return errorString;
            }

            // Checks run in this order: method lookup, parameter count, each parameter type, then
            // the result. The first failure is returned, and an empty string means the setup is
            // valid.
            if (parameters.Length != cachedParameterInfo.Length) {
                return "Parameter count does not match method.\n" +
                       "Method has " + cachedParameterInfo.Length +
                       " parameters.\nYou specified " + parameters.Length +
                       " paramaters.";
            }

            for (var i = 0; i < parameters.Length; i++) {
                var fsmVar = parameters[i];
                var paramType = fsmVar.RealType;
                var methodParamType = cachedParameterInfo[i].ParameterType;

                // Types must be identical, so a derived or convertible type is reported as a
                // mismatch.
                if (!ReferenceEquals(paramType, methodParamType)) {
                    return "Parameters do not match method signature.\nParameter " + (i + 1) + " (" + paramType + ") should be of type: " + methodParamType;
                }
            }

            // A void method requires Store Result to be left unset. Otherwise the variable's type
            // must equal the return type exactly.
            if (ReferenceEquals(cachedMethodInfo.ReturnType, typeof(void))) {
                if (!string.IsNullOrEmpty(storeResult.variableName)) {
                    return "Method does not have return.\nSpecify 'none' in Store Result.";
                }
            } else {
                if (!ReferenceEquals(cachedMethodInfo.ReturnType, storeResult.RealType)) {
                    return "Store Result is of the wrong type.\nIt should be of type: " + cachedMethodInfo.ReturnType;
                }
            }

            return string.Empty;
        }

    }

}
