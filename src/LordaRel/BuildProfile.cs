using UnityEngine;
using System;
using LordaRel.Store;

namespace LordaRel
{
	public class BuildProfile : ScriptableObject
	{
		public TargetStore target = TargetStore.AppStore;
		public string bundleIdentifier;
		public string appleAppId;
		public bool onlineSettings = false;
		public bool brainCloud;
		public bool brainCloudInEditor;
		public bool gameAnalytics;
		public float adCooldownTime;
		public float adStartCooldownTime;
		public bool rewardedGivesCooldown = true;
		public string storeTag;
		public string fuseID;
		public string fuseRewardedZone;
		public string superAppKey;
		public bool superEnableRewarded = true;
		public string vungleAppID;
		public int vungleRewardAmount = 100;
		public string appLovinKey;
		public string adsPriority = "";
		public string pubnativeID;
		public string getMoreLink;
		public bool enablePlayServices;
		public bool enableFallbackController = true;
		public bool disableRewired;
		public bool autoPatchEventSystem = true;
		public string[] flags;
		public DefaultLocalVariable[] defaultVariables;
		[Serializable]
		public struct DefaultLocalVariable
		{
			public string name;
			public string value;
		}
		void OnEnable()
		{
#if UNITY_EDITOR
			if (defaultVariables == null || defaultVariables.Length == 0)
			{
				defaultVariables = new[]{
					new DefaultLocalVariable(){name="mainhelper", value="essentials"},
					new DefaultLocalVariable(){name="mainnews", value="news"}
				};
				UnityEditor.EditorUtility.SetDirty(this);
			}
#endif
		}
	}
}
