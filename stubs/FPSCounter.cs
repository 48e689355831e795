// Stand-in for Standard Assets' FPSCounter.
using UnityEngine;

namespace UnityStandardAssets.Utility {
	public class FPSCounter : MonoBehaviour {
		public int m_CurrentFps;
		int m_Frames;
		float m_Time;

		/// <summary>
		/// Only m_CurrentFps changes here, while the Standard Assets script also writes it to a
		/// Text label.
		/// </summary>
		void Update(){
			m_Frames++;
			if((m_Time += Time.deltaTime) >= 0.5f){
				m_CurrentFps = (int)(m_Frames / m_Time);
				(m_Frames, m_Time) = (0, 0);
			}
		}
	}
}
