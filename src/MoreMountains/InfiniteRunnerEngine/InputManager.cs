using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// An input manager, responsible for detecting and sending player input
	/// </summary>
	public class InputManager : Singleton<InputManager>
	{
        /// <summary>
        /// Optional; when left unassigned, a main action press skips the title screen step.
        /// </summary>
        public Canvas canvasTitle;
        public GameObject MainActionButton;

        /// <summary>
        /// Every frame, tests for player input
        /// </summary>
        protected virtual void Update ()
		{
			HandleKeyboard ();
		}

		/// <summary>
		/// Detects and sends keyboard events
		/// </summary>
		protected virtual void HandleKeyboard()
		{
			// Unity reports GetButton as true on the same frame as GetButtonDown, so a fresh press
			// triggers both the Down handler and the Pressed handler in that frame, in that order.
			if (Input.GetButtonDown("Pause"))
			{
				PauseButtonDown();
			}
			if (Input.GetButtonUp("Pause"))
			{
				PauseButtonUp();
			}
			if (Input.GetButton("Pause"))
			{
				PauseButtonPressed();
			}

			if (Input.GetButtonDown("MainAction"))
			{
				MainActionButtonDown();
			}
			if (Input.GetButtonUp("MainAction"))
			{
				MainActionButtonUp();
			}
			if (Input.GetButton("MainAction"))
			{
				MainActionButtonPressed();
			}

			if (Input.GetButtonDown("Left"))
			{
				LeftButtonDown();
			}
			if (Input.GetButtonUp("Left"))
			{
				LeftButtonUp();
			}
			if (Input.GetButton("Left"))
			{
				LeftButtonPressed();
			}

			if (Input.GetButtonDown("Right"))
			{
				RightButtonDown();
			}
			if (Input.GetButtonUp("Right"))
			{
				RightButtonUp();
			}
			if (Input.GetButton("Right"))
			{
				RightButtonPressed();
			}

			if (Input.GetButtonDown("Up"))
			{
				UpButtonDown();
			}
			if (Input.GetButtonUp("Up"))
			{
				UpButtonUp();
			}
			if (Input.GetButton("Up"))
			{
				UpButtonPressed();
			}

			if (Input.GetButtonDown("Down"))
			{
				DownButtonDown();
			}
			if (Input.GetButtonUp("Down"))
			{
				DownButtonUp();
			}
			if (Input.GetButton("Down"))
			{
				DownButtonPressed();
			}
		}

		/// <summary>
		/// Pauses the game if pause button is pressed
		/// </summary>
		public virtual void PauseButtonDown()
		{
			// Pausing happens only on press; the release and hold hooks below are empty.
			Singleton<GameManager>.Instance.Pause();
		}

		/// <summary>
		/// Override this to call an event on pause button released
		/// </summary>
		public virtual void PauseButtonUp()
		{
		}

		/// <summary>
		/// Override this to call an event while pause button is being pressed
		/// </summary>
		public virtual void PauseButtonPressed()
		{
		}

		/// <summary>
		/// Intercepts touch events or keyboard actions and triggers an action based on the game status.
		/// </summary>
		public virtual void MainActionButtonDown()
		{
			// An active title canvas means the player is still on the title screen. There is no
			// return here, so the same press still goes on to the restart checks and the
			// characters.
			if (canvasTitle != null && canvasTitle.isActiveAndEnabled)
			{
				canvasTitle.GetComponent<MenuChange>().FadeOutTheMenu();
				canvasTitle.GetComponent<MenuChange>().FadeInMainMenu();
                // The status is checked first, so the unlock call is made only while the
                // achievement is not yet granted.
                if (!GGManager.GetSteamAchievementStatus("NEW_ACHIEVEMENT_1_0"))
                {
                    GGManager.UnlockSteamAchievement("NEW_ACHIEVEMENT_1_0");
                }
			}
            // The on-screen button is hidden after its first press. activeInHierarchy keeps this
            // from running again once it is hidden.
            if (MainActionButton != null && MainActionButton.activeInHierarchy)
            {
                MainActionButton.SetActive(false);
            }
			// In the one-button and swipe schemes, the main action also serves as the restart
			// input. The return stops the characters from getting MainActionStart on the press
			// that restarts.
			if ((Singleton<LevelManager>.Instance.ControlScheme == LevelManager.Controls.OneButton) ||
			    (Singleton<LevelManager>.Instance.ControlScheme == LevelManager.Controls.Swipe))
			{
				if (Singleton<GameManager>.Instance.Status == GameManager.GameStatus.GameOver)
				{
					Singleton<LevelManager>.Instance.GameOverAction ();
					return;
				}
	
				if (Singleton<GameManager>.Instance.Status == GameManager.GameStatus.LifeLost)
				{
					Singleton<LevelManager>.Instance.LifeLostAction ();
					return;
				}
			}

            // Every current playable character gets the start event. With an empty list, the press
            // does nothing here.
            for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
            {
                Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].MainActionStart();
            }
		}

		/// <summary>
		/// Sends a main action button release event to all characters
		/// </summary>
		public virtual void MainActionButtonUp()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].MainActionEnd();
			}
		}

		/// <summary>
		/// Sends a main action button press event to all characters
		/// </summary>
		public virtual void MainActionButtonPressed()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].MainActionOngoing();
			}
		}

		/// <summary>
		/// Sends a left button down event, or triggers a game over or respawn action based on the game manager's status.
		/// </summary>
		public virtual void LeftButtonDown()
		{
			// In the left/right scheme, only the left button restarts after a game over or a lost
			// life. RightButtonDown has no such check.
			if (Singleton<LevelManager>.Instance.ControlScheme == LevelManager.Controls.LeftRight)
			{
				if (Singleton<GameManager>.Instance.Status == GameManager.GameStatus.GameOver)
				{
					Singleton<LevelManager>.Instance.GameOverAction();
					return;
				}

				if (Singleton<GameManager>.Instance.Status == GameManager.GameStatus.LifeLost)
				{
					Singleton<LevelManager>.Instance.LifeLostAction();
					return;
				}
			}

			// This is reached when the game is in neither state or another scheme is in use, so
			// the press is forwarded to the characters.
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].LeftStart();
			}
		}

		/// <summary>
		/// Calls all characters' left events
		/// </summary>
		public virtual void LeftButtonUp()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].LeftEnd();
			}
		}

		/// <summary>
		/// Sends a left button pressed event to all characters
		/// </summary>
		public virtual void LeftButtonPressed()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].LeftOngoing();
			}
		}

		/// <summary>
		/// Sends a right button down event to all characters
		/// </summary>
		public virtual void RightButtonDown()
		{
			// There is no status check, so a right press always goes straight to the characters,
			// even after a game over.
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].RightStart();
			}
		}

		/// <summary>
		/// Sends a right button up event to all characters
		/// </summary>
		public virtual void RightButtonUp()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].RightEnd();
			}
		}

		/// <summary>
		/// Sends a right button pressed event to all characters
		/// </summary>
		public virtual void RightButtonPressed()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].RightOngoing();
			}
		}

		/// <summary>
		/// Sends a down button down event to all characters
		/// </summary>
		public virtual void DownButtonDown()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].DownStart();
			}
		}

		/// <summary>
		/// Sends a down button up event to all characters
		/// </summary>
		public virtual void DownButtonUp()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].DownEnd();
			}
		}

		/// <summary>
		/// Sends a down button pressed event to all characters
		/// </summary>
		public virtual void DownButtonPressed()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].DownOngoing();
			}
		}

		/// <summary>
		/// Sends an up button down event to all characters
		/// </summary>
		public virtual void UpButtonDown()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].UpStart();
			}
		}

		/// <summary>
		/// Sends an up button up event to all characters
		/// </summary>
		public virtual void UpButtonUp()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].UpEnd();
			}
		}

		/// <summary>
		/// Sends an up button pressed event to all characters
		/// </summary>
		public virtual void UpButtonPressed()
		{
			for (int i = 0; i < Singleton<LevelManager>.Instance.CurrentPlayableCharacters.Count; i++)
			{
				Singleton<LevelManager>.Instance.CurrentPlayableCharacters[i].UpOngoing();
			}
		}
	}
}
