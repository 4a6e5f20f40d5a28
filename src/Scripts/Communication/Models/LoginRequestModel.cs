using UnityEngine;
using Evmera.Native;

namespace Evmera.Communication.Models
{
	// Variable naming is required due to serialization to JSON Request
	internal class LoginRequestModel : RequestModel
	{
		public string appId { get; set; }
		public HardwareModel hardware { get; set; }

		public LoginRequestModel()
		{
			var vrSettings = NativeClassSingleton<IPlatformVRSettings>.Instance;

			appId = EvmeraSettings.AppId;
			hardware = new HardwareModel
			{
				os = SystemInfo.operatingSystem,
				platform = Application.platform.ToString(),
				deviceModel = SystemInfo.deviceModel,
				deviceType = SystemInfo.deviceType.ToString(),
				gpuName = SystemInfo.graphicsDeviceName,
				gpuID = SystemInfo.graphicsDeviceID,
				graphicsAPI = SystemInfo.graphicsDeviceType.ToString(),
				cpu = SystemInfo.processorType,
				deviceID = SystemInfo.deviceUniqueIdentifier,
				hmd = vrSettings.IsEnabled() ? vrSettings.GetModel() : string.Empty,
				supportsComputeShaders = SystemInfo.supportsComputeShaders,
				locale = Utils.NativeUtils.GetSystemLocale(),
				connectionType = Application.internetReachability.ToString()
			};
		}
	}
}
