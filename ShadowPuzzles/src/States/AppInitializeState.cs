/*
 * Performs one-time application start-up: log settings, single-touch input and a 60 frame rate
 * target, then the app model, then the ad, Facebook, download and purchase services. The model is
 * loaded or rebuilt and applied to the controller before the try block, so a failing service setup
 * never leaves the controller without a model. Exceptions from the service steps are logged, and
 * the command finishes with true regardless.
 */
using System;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.InApp;
using SyroLio.Social.TheFacebook;
using Prime31;
using ShadowPuzzles.UI.AdMobe;
using ShadowPuzzles.UI.ChartBoost;
using UnityEngine;

namespace ShadowPuzzles.States
{
    public sealed class AppInitializeState : AppState
    {
        public AppInitializeState()
        {
        }

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            
            MonoLog.Header = " Shadow Puzzle ";
            MonoLog.IsUseTimeFormat = true; 
    
            Input.multiTouchEnabled = false;
            Application.targetFrameRate = 60; 

            AppModel model = GetAppModel();
            Controller.ApplyModel(model);
            try
            {
                // An exception in any step skips every later step in this block. For example, a
                // failing AdvertisingSetting leaves Facebook, purchases and the sleep timeout
                // unset.
                FacebookSettings.Namespace = AppConfig.Facebook.FacebookNamespace; 
                
    
                AdvertisingSetting();  
                FB.Init(() => { }, null, null);
                
                MonoSingleton<DownloadManager>.Instance.RegisterType<FacebookProfileImage,
                                                                               FacebookDownloadProfileImageCommand>();
                InitPurchases();

                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
            catch (Exception exception)
            {   
				MonoLog.Log(MonoLogChannel.Exceptions, exception);
            }
            
            FinishCommand(true);
        }

        private AppModel GetAppModel()
        {   
            AppModel model = null;
            // A saved model is kept only when its ClienDataVersion equals the one in AppConfig.
            // Otherwise, as when no file exists, a fresh model replaces it and the saved progress
            // is not used.
            if (Config<AppModel, JSonSerializationPolicy>.IsExists(StorageType.Documents, AppModel.FILE_NAME) == false)
            {
                model = InitModel();
            }
            else
            {
                model = Config<AppModel, JSonSerializationPolicy>.Load(StorageType.Documents, AppModel.FILE_NAME);
                if (AppConfig.ClienDataVersion != model.ClienDataVersion)
                {
                    model = InitModel();
                }
            }
            return model;
        }
        private AppModel InitModel()
        {
            MonoLog.Log(MonoLogChannel.Test,"Init Model");
            AppModel model = new AppModel();
            model.PrepareDatalForNewFacebookUser();
            // Saving at once means the next launch finds the file and loads it instead of
            // rebuilding it.
            model.Save();
            return model;
        }

        private void AdvertisingSetting()
        {
             MonoLog.Log(MonoLogChannel.Test,"AdvertisingSetting");
            ChartboostAdapter.init(AppConfig.Chartboost.ChartboostAppId, AppConfig.Chartboost.ChartboostAppSignature, true);
            AdMobeAdapter.setTestDevices(AppConfig.AdMobe.TestUsersDeviceIds);
        }

        private void InitPurchases()
        {
            MonoLog.Log(MonoLogChannel.InApp,"InitPurchasses");
            GoogleIAB.init(AppConfig.Purchases.AndroidKey);
            MonoSingleton<InAppManager>.Instance.Initialize(AppConfig.Purchases.GetAllProductIds());
        }

    }
}
