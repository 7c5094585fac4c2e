// Stand-in for the game engine (not the engine): UI components that keep and clamp their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		// The engine's one shared default UI material, used while none is assigned.
		static Material defaultMaterial;
		static Graphic() { PlayerLoop.OnReset += () => defaultMaterial = null; }

		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public bool raycastTarget { get; set; } = true;
		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultMaterial ?? (defaultMaterial = new Material((Shader)null)); }
			set { m_Material = value; }
		}
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : Graphic { }

	public class Selectable : MonoBehaviour
	{
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public float value { get { return m_Value; } set { Set(value); } }
		void Set(float input)
		{
			// No onValueChanged callback is raised here, unlike Unity's Slider, which invokes it
			// when the clamped value changes.
			m_Value = Mathf.Clamp(input, m_MinValue, m_MaxValue);
		}
	}

	public class Toggle : Selectable
	{
		/// <summary>
		/// A plain property in this stub; Unity's Toggle setter also notifies its toggle group and
		/// raises onValueChanged.
		/// </summary>
		public bool isOn { get; set; }
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Scrollbar : Selectable
	{
		[SerializeField] float m_Value;
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField] string m_Text;
			public OptionData() { }
			public OptionData(string text) { m_Text = text; }
			public string text { get { return m_Text; } set { m_Text = value; } }
		}

		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;
		[SerializeField] Text m_CaptionText;
		public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; RefreshShownValue(); } }
		public List<OptionData> options { get { return m_Options; } set { m_Options = value ?? new List<OptionData>(); RefreshShownValue(); } }

		// As the engine: an index into options, clamped to them; with no options it stays put.
		public int value
		{
			get { return m_Value; }
			set
			{
				if (m_Options.Count == 0) return;
				m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
				RefreshShownValue();
			}
		}

		public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
		public void AddOptions(List<string> options)
		{
			foreach (var s in options) m_Options.Add(new OptionData(s));
			RefreshShownValue();
		}
		public void RefreshShownValue()
		{
			if (m_CaptionText == null) return;
			m_CaptionText.text = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
		}
	}
}
