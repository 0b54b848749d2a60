// Stand-in for Photon PUN classic: the Photon.MonoBehaviour and Photon.PunBehaviour base classes
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    public class PunBehaviour : MonoBehaviour
    {
    }
}
