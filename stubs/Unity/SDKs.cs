// Stand-ins for the SDKs that the player imports (not their code): Google Cardboard, the Standard Assets' first
// person controller, Google Mobile Ads (no ad network here: every load fails) and the namespaces that are imported
// but not used (each holds one internal type so that it exists for the compiler).
using System;
using UnityEngine;

public class Cardboard : Behaviour
{
    public bool VRModeEnabled;
    public bool EnableAlignmentMarker;
}

public class CardboardHead : Behaviour { }

public class GazeInputModule : Behaviour
{
    public GameObject cursor;
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : Behaviour
    {
        public float SensibilidadX, SensibilidadY;

        public void Mirar(float x, float y, float z) => Camera.main.transform.localEulerAngles = new Vector3(x, y, z);

        public void ChangeCameraRotation(float x, float y, float z)
        {
            Vector3 a = Camera.main.transform.localEulerAngles;
            Camera.main.transform.localEulerAngles = new Vector3(a.x + x, a.y + y, a.z);
        }

        public void ChangeMouseSensitivity(float x, float y) { SensibilidadX = x; SensibilidadY = y; }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad network" });
        public void Show() => Console.WriteLine("Banner mostrado");
        public void Hide() => Console.WriteLine("Banner oculto");
    }
}

namespace UnityEngine
{
    public static class Random { }
}

namespace Vectrosity { class Vacio { } }
namespace UnityStandardAssets.Utility { class Vacio { } }
namespace UnityStandardAssets.CrossPlatformInput { class Vacio { } }
namespace Assets.SimpleAndroidNotifications { class Vacio { } }
namespace UnityEngine.Video { class Vacio { } }
namespace UnityEngine.Networking { class Vacio { } }
