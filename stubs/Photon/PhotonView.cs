// Stand-in for Photon PUN classic (v1 API): PhotonView with its RPCs, and the Photon.MonoBehaviour
// base class. With a single client, an RPC whose targets include this client calls the view's
// [PunRPC] methods at once; the others are never reached.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => PhotonView.Get(this);
    }
}

public class PhotonView : Photon.MonoBehaviour
{
    [SerializeField] int viewIdField;
    public int ownerId;
    public object[] instantiationData;
    [SerializeField] internal bool instantiated;

    static readonly Dictionary<(Type, string), MethodInfo[]> rpcMethods = new Dictionary<(Type, string), MethodInfo[]>();

    public int viewID { get => viewIdField; set => viewIdField = value; }
    /// <summary>The player who made the object; null for scene objects.</summary>
    public PhotonPlayer owner => PhotonNetwork.FindPlayer(ownerId);
    /// <summary>Ours when we made it, or when it is a scene object and we are the master client.</summary>
    public bool isMine => ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient);

    public static PhotonView Get(Component component) => component == null ? null : component.GetComponent<PhotonView>();

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
        if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
        ExecuteRpc(methodName, parameters ?? new object[0]);
    }

    void ExecuteRpc(string methodName, object[] args)
    {
        var info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
        bool named = false, called = false;
        foreach (UnityEngine.MonoBehaviour mb in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            foreach (MethodInfo m in RpcMethods(mb.GetType(), methodName))
            {
                named = true;
                object[] callArgs = Fit(m.GetParameters(), args, info);
                if (callArgs == null) continue;
                called = true;
                object result;
                try { result = m.Invoke(mb, callArgs); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
                break;
            }
        if (called) return;
        string types = string.Join(", ", args.Select(a => a == null ? "null" : a.GetType().Name));
        Debug.LogError(named
            ? "PhotonView with ID " + viewID + " has no method \"" + methodName + "\" that takes " + args.Length + " argument(s): " + types
            : "PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + types);
    }

    static MethodInfo[] RpcMethods(Type type, string name)
    {
        if (rpcMethods.TryGetValue((type, name), out MethodInfo[] found)) return found;
        var list = new List<MethodInfo>();
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
            list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(m => m.Name == name && m.IsDefined(typeof(PunRPC), true) && !list.Any(b => b.GetBaseDefinition() == m.GetBaseDefinition())));
        return rpcMethods[(type, name)] = list.ToArray();
    }

    /// <summary>The arguments for a method: the same count and types, with the message info added
    /// when the method's last parameter asks for it; null when they do not fit.</summary>
    static object[] Fit(ParameterInfo[] ps, object[] args, PhotonMessageInfo info)
    {
        bool withInfo = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo);
        if (ps.Length != args.Length && !withInfo) return null;
        for (int i = 0; i < args.Length; i++)
        {
            Type p = ps[i].ParameterType;
            if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i])) return null;
        }
        return withInfo ? args.Concat(new object[] { info }).ToArray() : args;
    }

    public override string ToString() => "View (" + viewID + ") " + (this ? gameObject.name : "GO==null") + (ownerId == 0 ? " (scene)" : "");
}
