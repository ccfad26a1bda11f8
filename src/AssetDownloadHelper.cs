/*
 * Downloads numbered asset packs as zip files, unpacks them into a persistent folder and keeps
 * each pack's state in player preferences. A single surviving instance decides in Start whether to
 * fetch packs or only announce ones already present. DownloadAssetsForPack puts each zip on a
 * shared threaded download queue. Its completion handler stores the pack number in
 * CurrentPackVersion and calls TryUnzipAsset, which marks the pack downloaded and broadcasts it.
 * Update mirrors queue progress into a popup, while checkDownload runs every ten seconds and stops
 * everything if progress has stalled; the last pack also ends loading through changeScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System;

public class AssetDownloadHelper : MonoBehaviour
{
	/// <summary>
	/// Status codes saved per pack. NOT_DOWNLOADED is 0, the int default, so a pack with no saved
	/// key reads as not downloaded.
	/// </summary>
	[HideInInspector] public int NOT_DOWNLOADED;
	[HideInInspector] public int IS_DOWNLOADING = 1;
	[HideInInspector] public int IS_DOWNLOADED = 2;
	[HideInInspector] public int IS_LOADED_IN_MEMORY = 3;
	public int packNO = 1;
	public string[] loadingTextArr = new string[] { "We're setting up your closet...hang on!", "New outfits and accessories on the way...", "Your new closet is loading...hold on!", "A new wardrobe is on its way...excited?" };
	public string loadingText = "We're setting up your closet...hang on!";
	/// <summary>
	/// Progress read by Update and progress recorded at the previous ten-second check;
	/// checkDownload compares the two to detect a stall.
	/// </summary>
	public static float previousProgress;
	public static float currentProgress;
	public static AssetDownloadHelper instance=null;
	public WWW assetPack;
	public bool STARTNEWCOROUTINE;
	/// <summary>
	/// Looked up by name on every access, so it returns whatever queue the manager holds under that
	/// name.
	/// </summary>
	public ThreadedWWWQueue threadedWWWQueue {
		get {
			return ThreadedWWWManager.instance.GetQueueWithName(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER);
		}
	}

	string DownloadedAssetPath{
		get{
			return Path.Combine (Application.persistentDataPath, RALVENIXGameConstants.DownloadedFolderName);
		}
	}

	string DownloadedAssetSubFolderPath{
		get{
			// Start checks for this "top" subfolder. If it is absent, every pack's status is reset
			// even when the main folder exists.
			return Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName + "/top";
		}
	}

	bool HasEnoughDiskSpace{
		get{
			// Compares the free space reported by CheckAvailableSpace, in whatever unit it uses,
			// with seven per pack plus ten; with 5 packs it needs at least 45.
			return SimpleDiskUtils.DiskUtils.CheckAvailableSpace (true) >= RALVENIXGameConstants.AssetUploadedVersion * 7 + 10;
		}
	}

	bool DoesAssetsDirectoryExist{
		get{
			// Any file-system exception counts as the folder not existing.
			try {
				return Directory.Exists (DownloadedAssetPath);
			} catch {
				return false;
			}
		}
	}

	bool DoesContainSubFolders{
		get{
			try {
				return Directory.Exists (DownloadedAssetSubFolderPath);
			} catch {
				return false;
			}
		}
	}

	public int GetCurrentPackVersionStatus(int packIndex)
	{
		// The key is built from CurrentPackVersion, so it is "3_status" when that value is 3.
		return PlayerPrefs.GetInt(CurrentPackVersion + "_status");
	}

	public void SetCurrentPackVersionStatus(int packIndex, int status)
	{
		PlayerPrefs.SetInt(CurrentPackVersion + "_status", status);
	}

	void DeleteCurrentPackVersionStatus(int packIndex)
	{
		PlayerPrefs.DeleteKey(CurrentPackVersion + "_status");
	}

	/// <summary>
	/// Stored through P31Prefs with a default of 1, apart from the PlayerPrefs status keys.
	/// Completion handlers set it just before unzipping so that TryUnzipAsset knows which pack
	/// finished.
	/// </summary>
	public static int CurrentPackVersion
	{
		get
		{
			return Prime31.P31Prefs.getInt ("CurrentPackVersion", 1);
		}
		set
		{
			Prime31.P31Prefs.setInt ("CurrentPackVersion",value);
		}
	}

	public int GetPackStatus(int curIndex)
	{
		// Pack 3 uses the key "allAssets_v3_status". A missing key gives 0, which is
		// NOT_DOWNLOADED.
		return PlayerPrefs.GetInt("allAssets_v" + curIndex + "_status");
	}

	public void SetPackStatus(int curIndex, int status)
	{
		PlayerPrefs.SetInt("allAssets_v" + curIndex + "_status", status);
	}

	/// <summary>
	/// Set false whenever a pack is queued or reset. Set true by changeScene, or by Start when the
	/// last pack is already marked downloaded.
	/// </summary>
	public static bool assetsDownloaded
	{
		get
		{
			return Prime31.P31Prefs.getBool ("assetsDownloaded");
		}
		set
		{
			Prime31.P31Prefs.setBool ("assetsDownloaded",value);
		}
	}

    /// <summary>
    /// Singleton guard: the first instance survives scene loads, and any later copy destroys its
    /// own GameObject.
    /// </summary>
    public void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            if (instance != this)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void Start()
    {
        // With no network, packs 1 and 2 are only announced and nothing is downloaded.
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            // A missing main folder or a missing "top" subfolder means the content is incomplete,
            // so every pack goes through DownloadAllAssets.
            if (!DoesAssetsDirectoryExist || !DoesContainSubFolders)
            {
                try
                {
                    // Errors while creating the folder are swallowed, and the download goes ahead
                    // anyway.
                    Directory.CreateDirectory(DownloadedAssetPath);
                }
                catch
                {
                }
                // Resetting every status here means DownloadAllAssets re-queues all packs,
                // including ones marked downloaded.
                if(!DoesContainSubFolders)
                {
					for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
					{
						assetsDownloaded = false;
						SetPackStatus(i, NOT_DOWNLOADED);
					}
                }
                DownloadAllAssets();
            }
            else
            {
                // Only the last pack's status is checked. If it reads downloaded, the earlier
                // packs are taken as present and only packs 1 and 2 are announced.
                if (GetPackStatus(RALVENIXGameConstants.AssetUploadedVersion) != IS_DOWNLOADED)
                {
                    DownloadAllAssets();
                }
                else
                {
                    assetsDownloaded = true;
                    for (int i = 1; i <= 2; i++)
                    {
                        manageDownloading(i);
                    }
                }
            }
        }
        else
        {
            for (int i = 1; i <= 2; i++)
            {
                manageDownloading(i);
            }
        }
    }

	/// <summary>
	/// Extracts into the temporary cache first. It then either extracts again straight into
	/// persistent data when the assets folder is absent, or copies the folder named like the zip
	/// without ".zip" over it. Any exception is swallowed, which leaves the pack unmarked and its
	/// zip in place. Without enough space it shows the NotEnoughSpace popup and changes no status.
	/// </summary>
	void TryUnzipAsset(ThreadedWWW www){
		if(HasEnoughDiskSpace){
			try{
				ZipUtil.Unzip (www.downloadFileName, Application.temporaryCachePath + "/");
				if (!DoesAssetsDirectoryExist) {
					ZipUtil.Unzip (www.downloadFileName, Application.persistentDataPath);
				}else{
					copyDirectory (www.downloadFileName.Replace (".zip", string.Empty), DownloadedAssetPath);
				}
				// The status is saved only after extraction or copying has finished without
				// throwing.
				SetPackStatus(CurrentPackVersion, IS_DOWNLOADED);
				manageDownloading(CurrentPackVersion);
				// The zip is deleted last, so a failure leaves it in the cache for
				// deleteTempFiles.
				File.Delete (www.downloadFileName);
			}catch{
			}
		} else {
			GameMethods.loadAdditive("PopUp", "NotEnoughSpace");
		}
	}

    /// <summary>
    /// Sends "assetPack-N" on "DownloadResponse" so listeners can use pack N. Nothing is sent while
    /// the Ingame scene is active. Finishing pack 2 in Intro, or pack 4 in MainMenu, pauses the
    /// download queue first, so later packs wait.
    /// </summary>
    public void manageDownloading(int packVersion)
    {
        if (SceneManager.GetActiveScene().name == "Ingame")
        {
            return;
        }
        if (packVersion == 2)
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                PauseQueue(true);
            }
        }
        if (packVersion == 4)
        {
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                PauseQueue(true);
            }
        }
        Messenger.Broadcast<string>("DownloadResponse", "assetPack-" + packVersion);
    }

	/// <summary>
	/// Does nothing when the manager or the queue is missing.
	/// </summary>
	public void PauseQueue(bool isPause){
		if (ThreadedWWWManager.instance != null && threadedWWWQueue != null) {
			ThreadedWWWManager.instance.PauseQueue (threadedWWWQueue.queueName, isPause);
		}
	}

    public void DownloadAllAssets()
    {
        // Packs already downloaded are announced at once. Every other pack is reset to
        // NOT_DOWNLOADED, which also clears IS_DOWNLOADING, and queued in pack order.
        for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
        {
            int packValue = GetPackStatus(i);
            if (packValue == IS_DOWNLOADED)
            {
                manageDownloading(i);
            }
            else
            {
                assetsDownloaded = false;
                SetPackStatus(i, NOT_DOWNLOADED);
                DownloadAssetsForPack(i);
            }
        }
    }

    public void DownloadAssetsForPack(int packIndex)
    {
		// Picks one of the loading messages at random for the popup.
		loadingText = loadingTextArr[new System.Random().Next(0, loadingTextArr.Length)]; 
        int packValue = GetPackStatus(packIndex);
        // IS_DOWNLOADING and IS_DOWNLOADED packs are skipped, so calling this twice does not queue
        // a pack twice once its status has moved on.
        if (packValue ==  NOT_DOWNLOADED || packValue ==  IS_LOADED_IN_MEMORY)
		{
            packNO = packIndex;
            // Restarting the repeat means the first stall check comes ten seconds after the most
            // recently queued pack.
            CancelInvoke("checkDownload");
            InvokeRepeating("checkDownload", (float)10.0, (float)10.0);
            RALVENIXGameConstants.isLoading = true;
            // Pack 2 fetches DownloadableContentURL followed by "allAssets_v2.zip" into the
            // temporary cache. The base URL is joined with no separator, so it must end with one.
            string path = string.Format("{0}allAssets_v{1}.zip", RALVENIXGameConstants.DownloadableContentURL,packIndex);
			string downloadPath=Application.temporaryCachePath +"/allAssets_v"+packIndex+".zip";
			ThreadedWWW www=ThreadedWWW.GetFile(path, downloadPath);
            // The status is saved once unzipping succeeds. CurrentPackVersion is set so that
            // TryUnzipAsset saves and announces this pack.
            www.mainThreadDownloadHandler.OnDownloadComplete += ()=>
            {
				CurrentPackVersion = packIndex;
                TryUnzipAsset(www);
            };
            // Only the last pack, or a higher one, also gets changeScene, registered after the
            // unzip handler.
            if (packIndex >= RALVENIXGameConstants.AssetUploadedVersion)
            {
                www.mainThreadDownloadHandler.OnDownloadComplete += new Action(changeScene);
            }
            ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER, www);
        }
        else
        {
            Debug.Log("Pack " + packIndex + " has already been downloaded!");
        }
    }

    /// <summary>
    /// Recursive copy that overwrites existing files. Any error stops it, possibly part way
    /// through, and is passed on to the caller.
    /// </summary>
    public static void copyDirectory(string Src, string Dst)
    {
        try
        {
            // Adds a trailing separator so entry names can be appended directly. An empty Dst
            // throws here, and the exception is rethrown.
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                Dst += Path.DirectorySeparatorChar;
            if (!Directory.Exists(Dst))
                Directory.CreateDirectory(Dst);
            string[] fileEntries = Directory.GetFileSystemEntries(Src);
            foreach (string fileName in fileEntries)
            {
                // Subfolders recurse into a target subfolder of the same name; files overwrite
                // their targets.
                if (Directory.Exists(fileName))
                    copyDirectory(fileName, Dst + Path.GetFileName(fileName));
                else
                    File.Copy(fileName, Dst + Path.GetFileName(fileName), true);
            }
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Removes each pack's cached zip and extracted folder. An error stops the remaining deletions
    /// silently.
    /// </summary>
    void deleteTempFiles()
    {
		try{
	        for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
	        {
	            var tempZipFile = Application.temporaryCachePath + "/allAssets_v" + i + ".zip";
	            if (File.Exists(tempZipFile))
	            {
	                File.Delete(tempZipFile);
	            }
	            var tempZipFolder = Application.temporaryCachePath + "/allAssets_v" + i;
	            if (Directory.Exists(tempZipFolder))
				{
					Directory.Delete(tempZipFolder,true);
	            }
	        }
		} catch {
		}
    }

    /// <summary>
    /// Runs after the last pack downloads. It clears temp files, stops the stall check, marks the
    /// assets downloaded and logs analytics under the source that matches whether InGameScript
    /// exists. In that case it also reloads Ingame with the online contest menu or the offline
    /// menu, as GameDatas says.
    /// </summary>
    public void changeScene()
    {
        deleteTempFiles();
        CancelInvoke("checkDownload");
        StopAllCoroutines();
        assetsDownloaded = true;
        RALVENIXGameConstants.isLoading = false;
        if (InGameScript.instance != null)
        {
            GAHelper.LogFireBaseEvent("asset_bundle", "source", "gameplay_screen");
            GAHelper.LogEvent("Asset Bundle", "Complete", "Gameplay Screen", 1L);
        }else
        {
            GAHelper.LogFireBaseEvent("asset_bundle", "source", "auto_popup");
            GAHelper.LogEvent("Asset Bundle", "Complete", "Auto", 1L);
        }
        GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "complete");
        if (InGameScript.instance != null)
        {
            if (GameDatas.instance.onlineContest)
            {
                GameMethods.changeScene("Ingame", MyGame.MenuStates.OnlineContestMenu.ToString(), "Scene");

            }
            else
            {
                GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");

            }
        }
    }
    /// <summary>
    /// Called every ten seconds through InvokeRepeating. Unchanged progress counts as a stall: the
    /// popup is reset and the queue is aborted. Any other result only records the new baseline.
    /// </summary>
    public void checkDownload()
    {
        if (Mathf.Approximately(currentProgress, previousProgress))                     //Checks whether the download progress has moved since the last check
        {
            if (PopUp.instance != null)
            {
                PopUp.instance.progressBar.gameObject.SetActive(false);
                PopUp.instance.progressBar.value = 0f;
                PopUp.instance.downloadButton.interactable = true;
                PopUp.instance.loadingText.text = string.Empty;
				PopUp.instance.fillingArea.SetActive (false);
            }
            RALVENIXGameConstants.isLoading = false;
            CancelInvoke("checkDownload");
            // Aborts the shared queue and cancels the repeat, so this check stops firing.
            stopallcalls();
            // With enough space, the stall is treated as a lost connection, and CurrentPackVersion
            // goes back to 1. Otherwise the NotEnoughSpace popup is shown instead.
            if(HasEnoughDiskSpace)
			{
				assetsDownloaded=false;
				CurrentPackVersion = 1;
	            if (GameObject.Find("newContentAlert") != null || GameObject.Find("LoadingAssetPopup") != null)
	            {
	                // Language codes select the alert text, and any unlisted code gets English.
	                if (RALVENIXGameConstants.currentLanguage == 1)
	                {
	                    Prime31.EtceteraAndroid.showAlert("PAS DE CONNEXION INTERNET.", "VOUS N'ÊTES PAS CONNECTÉ À INTERNET. RÉESSAYEZ PLUS TARD.", "OK!");
	                }
	                else if (RALVENIXGameConstants.currentLanguage == 0)
	                {
	                    Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. PLEASE TRY AGAIN.", "OKAY!");
	                }
	                else if (RALVENIXGameConstants.currentLanguage == 5)
	                {
	                    Prime31.EtceteraAndroid.showAlert("KEIN INTERNET.", "DU HAST KEINE VERBINDUNG ZUM INTERNET. VERSUCH ES SPÄTER NOCH EINMAL.", "OK!");
	                }
	                else if (RALVENIXGameConstants.currentLanguage == 2)
	                {
	                    Prime31.EtceteraAndroid.showAlert("NIENTE CONNESSIONE INTERNET", "NON SEI CONNESSO A INTERNET. PROVA PIU' TARDI.", "OKAY!");
	                }
	                else if (RALVENIXGameConstants.currentLanguage == 3)
	                {
	                    Prime31.EtceteraAndroid.showAlert("NO HAY CONEXIÓN A INTERNET", "NO ESTÁS CONECTADO A INTERNET. VUELVE A INTENTARLO" , "¡DE ACUERDO!");
	                }
	                else if (RALVENIXGameConstants.currentLanguage == 4)
	                {
	                    Prime31.EtceteraAndroid.showAlert("SEM CONEXÃO COM A INTERNET.", "VOCÊ NÃO ESTÁ CONECTADO À INTERNET. TENTE MAIS TARDE.", "OK!");
	                }
	                else if (RALVENIXGameConstants.currentLanguage == 6)
	                {
	                    Prime31.EtceteraAndroid.showAlert("KONEKSI INTERNET TIDAK ADA.", "KAMU BELUM TERKONEKSI KE INTERNET! SILAKAN MENCOBA BEBERAPA SAAT LAGI!", "OK!");
	                }
	                else
	                {
	                    Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
	                }
	                if (GameObject.Find("LoadingAssetPopup") != null)
	                {
	                    if (OfflineEventsListsManager.instance != null)
	                    {
	                        OfflineEventsListsManager.instance.loadingPopup.SetActive(false);
	                    }
	                    else if (ScoreHandlerScript.instance != null)
	                    {
	                        ScoreHandlerScript.instance.loadingPopup.SetActive(false);
	                    }
	                }
	            }
	            // Closes the new-content popup, or, from the opponent popup, returns to the
	            // MainMenu scene on screen 1.
	            if (GameObject.Find("newContentAlert") != null)
	            {
	                GameMethods.unloadAdditive("PopUp");
	            }
	            else if (GameObject.Find("opponentPopup") != null)
	            {
	                MainMenuScript.MainMenuScreenNum = 1;
	                GameMethods.changeScene("MainMenu", "Intro", "Scene");
	            }
	            if (GameObject.Find("LoadingAssetPopup") != null)
	            {
	                if (OfflineEventsListsManager.instance != null)
	                {
	                    OfflineEventsListsManager.instance.loadingPopup.SetActive(false);
	                }
	                else if (ScoreHandlerScript.instance != null)
	                {
	                    ScoreHandlerScript.instance.loadingPopup.SetActive(false);
	                }
	            }
			}else{
				GameMethods.loadAdditive("PopUp", "NotEnoughSpace");
			}
        }
        else
        {
            // Progress moved, so this value becomes the baseline for the next check.
            previousProgress = currentProgress;
        }
    }

    /// <summary>
    /// Aborts the shared queue, cancels the stall check and stops coroutines, so no pending
    /// download or check carries on.
    /// </summary>
    public void stopallcalls()
    {
		if(threadedWWWQueue!=null)
			threadedWWWQueue.Abort ();
        CancelInvoke("checkDownload");
        StopAllCoroutines();
        assetPack = null;
    }

    private void Update()
	{
		// Nothing to show while the queue is missing or finished.
		if(threadedWWWQueue==null || threadedWWWQueue.IsComplete==true){return;}
        currentProgress=threadedWWWQueue.GetCurrentWWWProgress();    
        // Scaled by 100 for the progress bar and shared through OnlineAPIHelper.
        OnlineAPIHelper.progressVal = currentProgress * 100;
        if (PopUp.instance != null)
        {
            PopUp.instance.progressBar.value = OnlineAPIHelper.progressVal;
            // Floor of the total plus one gives the pack number shown: a total of 2.4 with five
            // packs shows "Loading...3/5".
            PopUp.instance.loadingText.text = loadingText + "\n" + "Loading..." + (Math.Floor(threadedWWWQueue.GetTotalWWWProgress()) + 1) + "/" + RALVENIXGameConstants.AssetUploadedVersion;
				
			// Once the total roughly equals the pack count, the popup shows completion and swaps
			// the cancel button for the okay button.
			if (Mathf.Approximately (threadedWWWQueue.GetTotalWWWProgress (), RALVENIXGameConstants.AssetUploadedVersion)) {
				PopUp.instance.loadingText.text = "Download complete!";
				PopUp.instance.okayButton.gameObject.SetActive (true);
				PopUp.instance.cancelbutton.gameObject.SetActive (false);
			} else {
				PopUp.instance.loadingText.text = loadingText + "\n" + "Loading..." + (Math.Floor(threadedWWWQueue.GetTotalWWWProgress()) + 1) + "/" + RALVENIXGameConstants.AssetUploadedVersion;
			}
			// The filling area appears only once the bar value reaches at least 1.
			if (Mathf.FloorToInt (PopUp.instance.progressBar.value) > 0) {
				PopUp.instance.fillingArea.SetActive (true);
			}
        
        }
	}
}
