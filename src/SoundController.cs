/*
 * Drives game audio through the sound sources in game.model.sounds, handling play, stop, mute and
 * volume calls. Volumes come from PlayerPrefs: a flag key set to 1 by the slider handlers means a
 * saved float is used, otherwise a fixed 0.5 default applies. Music volume covers the panels
 * source and the main camera's AudioSource. Sound volume covers the level, police, button and
 * shutter sources plus the selected vehicle's child car sources. Start picks the panels or camera
 * loop by mode and then applies both volumes.
 */
using UnityEngine;

public class SoundController : GameElements
{

    private void Start()
    {
        // Mode 0 plays the panels loop and silences the camera loop; any other mode does the
        // reverse, both through game.controller.sound.
        if (ModeSelection.mode == 0)
        {
            game.controller.sound.StopCameraSound();
            game.controller.sound.PlayPanelsSound();
        }
        else
        {
            game.controller.sound.PlayCameraSound();
            game.controller.sound.StopPanelsSound();
        }
        // Volumes are applied after the loops are chosen so both play at the saved or default
        // level.
        SetVolumeOfMusic();
        SetVolumeOfSounds();
    }

    public void PlayShutterSound()
    {
        game.model.sounds.ShutterSource.clip = game.model.sounds.ShutterOpenClose;
        game.model.sounds.ShutterSource.Play();
    }

    public void StopShutterSound()
    {
        game.model.sounds.ShutterSource.Stop();
    }

    public void PlayPanelsSound()
    {
        game.model.sounds.PanelsSource.clip = game.model.sounds.PauseMenu;
        game.model.sounds.PanelsSource.Play();
    }
    public void StopPanelsSound()
    {
        game.model.sounds.PanelsSource.Stop();
    }

    /// <summary>
    /// Completion and failure share LevelsSource, so starting one replaces whichever of the two is
    /// playing.
    /// </summary>
    public void PlayLevelCompleteSound()
    {
        game.model.sounds.LevelsSource.clip = game.model.sounds.LevelComplete;
        game.model.sounds.LevelsSource.Play();
    }

    public void PlayLevelFailSound()
    {
        game.model.sounds.LevelsSource.clip = game.model.sounds.LevelFailed;
        game.model.sounds.LevelsSource.Play();
    }

    public void PlayPoliceSiren()
    {
        game.model.sounds.PoliceSource.clip = game.model.sounds.PoliceSiren;
        game.model.sounds.PoliceSource.Play();
    }

    public void StopPoliceSiren()
    {
        game.model.sounds.PoliceSource.Stop();
    }

    /// <summary>
    /// Mutes the level, police, button and shutter sources and the selected car's sources;
    /// PanelsSource and CameraSource are left unmuted.
    /// </summary>
    public void MuteAllSources()
    {
        game.model.sounds.LevelsSource.mute = true;
        game.model.sounds.PoliceSource.mute = true;
        game.model.sounds.ButtonSource.mute = true;
        game.model.sounds.ShutterSource.mute = true;
        MuteCarsSounds();
        
    }	

    public void onMusicVolumeChange()
    {
        // The flag is written first so SetVolumeOfMusic reads the saved slider value instead of
        // the 0.5 default.
        PlayerPrefs.SetInt("StartMusicVolume", 1);
        PlayerPrefs.SetFloat("MusicVolume", game.model.ui.musics.value);
        SetVolumeOfMusic();
    }

    public void onSoundVolumeChange()
    {
        // Same order as the music handler: flag, then value, then reapply to every effect source.
        PlayerPrefs.SetInt("StartSoundVolume", 1);
        PlayerPrefs.SetFloat("SoundVolume", game.model.ui.sounds.value);
        SetVolumeOfSounds();
    }

    public void StopCameraSound()
    {
        game.model.sounds.CameraSource.Stop();
    }

    public void PlayCameraSound()
    {
        game.model.sounds.CameraSource.Play();
    }

    public void SetVolumeOfSounds()
    {

        // GetInt returns 0 for a missing key, so until the sound slider is first moved every
        // effect source uses 0.5.
        if (PlayerPrefs.GetInt("StartSoundVolume") == 1)
        {
            // The slider is also set to the applied value so the UI matches the sources.
            game.model.ui.sounds.value = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.LevelsSource.volume = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.PoliceSource.volume = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.ButtonSource.volume = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.ShutterSource.volume = PlayerPrefs.GetFloat("SoundVolume");
            
        }
        else
        {
            game.model.ui.sounds.value = .5f;
            game.model.sounds.LevelsSource.volume = .5f;
            game.model.sounds.PoliceSource.volume = .5f;
            game.model.sounds.ButtonSource.volume = .5f;
            game.model.sounds.ShutterSource.volume = .5f;
        }
        // Car sources follow the same setting but also get distances scaled from it.
        VolumeOfCarsSound();
    }
    public void SetVolumeOfMusic()
    {
        // The panels source follows music volume, not sound volume, and is set before the camera
        // music.
        SetVolumeOfPanelsSound();
        if (PlayerPrefs.GetInt("StartMusicVolume") == 1)
        {
            game.model.ui.musics.value = PlayerPrefs.GetFloat("MusicVolume");
            // Requires Camera.main to carry an AudioSource; that source plays the music track.
            Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
        }
        else
        {
            game.model.ui.musics.value = .5f;
            Camera.main.GetComponent<AudioSource>().volume = .5f;
        }
    }

    public void StopCarsSounds()
    {
        // Each child of the selected vehicle's entry in CarsAudioSources must hold an AudioSource;
        // disabling the components stops them rather than muting them.
        for (int i = 0; i < game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.childCount; i++)
        {
            game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().enabled = false;
        }
        
    }

    public void PlayCarsSounds()
    {
        for (int i = 0; i < game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.childCount; i++)
        {
            game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().enabled = true;
        }
    }

    /// <summary>
    /// Unlike StopCarsSounds this keeps the sources enabled and only mutes them; VolumeOfCarsSound
    /// unmutes them when a non-zero saved volume is applied.
    /// </summary>
    public void MuteCarsSounds()
    {
        for (int i = 0; i < game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.childCount; i++)
        {
            game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().mute = true;
        }
    }

    /// <summary>
    /// Example: a saved SoundVolume of 0.4 gives each car source volume 0.4, minDistance 0.4 and
    /// maxDistance 200, unmuted, with vehicle impact sounds set to 0.7 to 1 volume.
    /// </summary>
    public void VolumeOfCarsSound()
    {
        for (int i = 0; i < game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.childCount; i++)
        {
            if (PlayerPrefs.GetInt("StartSoundVolume") == 1)
            {
                // An exact saved 0 mutes the car sources, collapses their distances to 0 and
                // zeroes every impact-sound range on the selected vehicle.
                if (PlayerPrefs.GetFloat("SoundVolume") == 0.0f)
                {
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().mute = true;
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().maxDistance = (PlayerPrefs.GetFloat("SoundVolume") * 500);
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().minDistance = PlayerPrefs.GetFloat("SoundVolume");
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume");

                    //car acident sound
                    game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.minSpeed = 0;
                    game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.maxSpeed = 0;
                    game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.minVolume = 0;
                    game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.maxVolume = 0;
                    game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.randomVolume = 0;
                }
                else
                {
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().mute = false;
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().maxDistance = (PlayerPrefs.GetFloat("SoundVolume") * 500);
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().minDistance = PlayerPrefs.GetFloat("SoundVolume");
                    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume");

                    //car acident sound
					game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.minSpeed = 0.1f;
					game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.maxSpeed = 10;
					game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.minVolume = 0.7f;
					game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.maxVolume = 1;
					game.view.player.player_vehicle[game.model.general.selectedVehicle].GetComponent<EVP.VehicleAudio>().impacts.randomVolume = 0.2f;
                }

            }
            else
            {
                // With no saved setting the car sources get fixed distances of 250 and 0.5 and a
                // volume of 0.5; mute and impact settings are left as they were.
                game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().maxDistance = 250;
			    game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().minDistance = 0.5f;
				game.model.sounds.CarsAudioSources[game.model.general.selectedVehicle].transform.GetChild(i).GetComponent<AudioSource>().volume = 0.5f;
                
            }

        }
    }

    public void buttonClick()
    {
        // PlayOneShot plays the click without replacing ButtonSource's assigned clip, so rapid
        // clicks can overlap.
        game.model.sounds.ButtonSource.PlayOneShot(game.model.sounds.btnClick);
    }

    /// <summary>
    /// Only this method mutes the panels source; MuteAllSources leaves it playing.
    /// </summary>
    public void MutePanelsSound()
    {
        game.model.sounds.PanelsSource.mute = true;
    }

    public void SetVolumeOfPanelsSound()
    {
        // Mirrors the music branch of SetVolumeOfMusic, defaulting to 0.5 until the music slider
        // has been moved.
        if (PlayerPrefs.GetInt("StartMusicVolume") == 1)
        {
            game.model.sounds.PanelsSource.volume = PlayerPrefs.GetFloat("MusicVolume");

        }
        else
        {
            game.model.sounds.PanelsSource.volume = .5f;
        }
    }
}
