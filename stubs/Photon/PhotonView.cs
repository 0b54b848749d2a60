// Stand-in for Photon PUN classic: PhotonView (ownership, RPCs, observed components)
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs RPCs by reflection on this object's own components and passes them to PhotonServer for
/// other clients. It observes every component that has OnPhotonSerializeView(PhotonStream,
/// PhotonMessageInfo), whereas PUN observes only the components listed in its ObservedComponents.
/// </summary>
public class PhotonView : Photon.MonoBehaviour
{
    // The owner's PhotonPlayer.ID; 0: a scene view, which the master client controls.
    internal int ownerId;

    public PhotonView()
    {
        if (PhotonServer.instantiating) ownerId = PhotonServer.instantiatingOwnerId;
    }

    public bool isMine
    {
        get
        {
            if (ownerId == 0) return PhotonNetwork.isMasterClient;
            return ownerId == PhotonNetwork.player.ID;
        }
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (parameters == null) parameters = new object[0];
        bool toSelf = target == PhotonTargets.All || target == PhotonTargets.AllBuffered
            || target == PhotonTargets.AllViaServer || target == PhotonTargets.AllBufferedViaServer
            || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        bool toOthers = target != PhotonTargets.MasterClient || !PhotonNetwork.isMasterClient;

        if (!PhotonNetwork.inRoom)
            Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
        else if (toOthers)
            PhotonServer.RecordRpc(this, methodName, target, parameters);

        if (toSelf) InvokeRpc(methodName, parameters);
    }

    internal bool HasRpc(string methodName, object[] args)
    {
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
            if (FindRpc(mb.GetType(), methodName, args) != null) return true;
        return false;
    }

    internal void InvokeRpc(string methodName, object[] args)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
        {
            if (!mb) continue;
            MethodInfo m = FindRpc(mb.GetType(), methodName, args);
            if (m == null) continue;
            found = true;
            Call(mb, m, args);
        }
        if (!found)
            Debug.LogError("PhotonView on '" + name + "' has no method \"" + methodName + "\" marked with [PunRPC] taking " + args.Length + " parameter(s)");
    }

    internal List<UnityEngine.MonoBehaviour> Observers()
    {
        List<UnityEngine.MonoBehaviour> list = new List<UnityEngine.MonoBehaviour>();
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
            if (mb && SerializeMethod(mb.GetType()) != null) list.Add(mb);
        return list;
    }

    internal void Serialize(PhotonStream stream)
    {
        foreach (UnityEngine.MonoBehaviour mb in Observers())
            Call(mb, SerializeMethod(mb.GetType()), new object[] { stream, new PhotonMessageInfo() });
    }

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static MethodInfo FindRpc(Type type, string name, object[] args)
    {
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(Flags))
            {
                if (m.Name != name || !m.IsDefined(typeof(PunRPC), true)) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                {
                    Type p = ps[i].ParameterType;
                    fits = args[i] == null ? !p.IsValueType : p.IsInstanceOfType(args[i]);
                }
                if (fits) return m;
            }
        }
        return null;
    }

    static MethodInfo SerializeMethod(Type type)
    {
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            MethodInfo m = t.GetMethod("OnPhotonSerializeView", Flags, null, new[] { typeof(PhotonStream), typeof(PhotonMessageInfo) }, null);
            if (m != null) return m;
        }
        return null;
    }

    static void Call(UnityEngine.MonoBehaviour target, MethodInfo m, object[] args)
    {
        try
        {
            m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Engine.ReportException(e.InnerException ?? e, target);
        }
    }
}
