using UnityEngine;
using System;
using System.Collections.Generic;

namespace TCar
{
	/// <summary>
	/// A car's cargo (a component on the car, CarControl.store). Entries are kinds of items with
	/// the units aboard; units marked as dumped stay aboard until the spawner unloads them one by
	/// one. Call update() after marking them: useChange then reports the marks once, when no
	/// Atomic wave runs.
	/// </summary>
	public class StoreControl : MonoBehaviour
	{
		public float			payload;							// most weight aboard
		public StoreItem[]		items		= new StoreItem[0];		// entries in use
		public StoreBrowse		ibrowse		= new StoreBrowse();

		private static float[]	weights;							// unit weight by ItemType

		private bool			changed;
		private CarStats		stats;

		public static void init()
		{
			weights = new float[Enum.GetValues(typeof(ItemType)).Length];
			weights[(int)ItemType.LightArmour]	= 8f;
			weights[(int)ItemType.ShortSword]	= 3f;
			weights[(int)ItemType.MagicWand]	= 1f;
			weights[(int)ItemType.SmallAxe]		= 4f;
			weights[(int)ItemType.GoldStone]	= 5f;
			weights[(int)ItemType.VikingHelmet]	= 3f;
			weights[(int)ItemType.MagicScroll]	= 0.5f;
			weights[(int)ItemType.HeartStone]	= 2f;
			weights[(int)ItemType.MagicLamp]	= 1.5f;
			weights[(int)ItemType.WesternHat]	= 0.5f;
			weights[(int)ItemType.KnightShield]	= 6f;
		}

		public void update()
		{
			stats = GetComponentInParent<CarControl>().stats;
			compact();
			// marked units are reported once
			foreach (StoreItem it in items)
			{
				it.dumped = Mathf.Clamp(it.dumped, 0, it.count);
				changed |= it.dumped > 0;
			}
		}

		public bool useChange()
		{
			// held while an Atomic wave runs, as spawnWave would ignore the new wave
			if (Spawner.sp.run == SpawnRun.Atomic)
			{
				return false;
			}
			bool detected = changed;
			changed = false;
			return detected;
		}

		public float totalWeight()
		{
			float w = 0f;
			foreach (StoreItem it in items)
			{
				w += it.count * weights[(int)it.icon.type];
			}
			return w;
		}

		public bool loadGood(GoodControl good)
		{
			if (!good.isLoadable() || totalWeight() + weights[(int)good.item.type] > payload)
			{
				return false;
			}
			StoreItem it = find(good.item.type);
			if (it == null)
			{
				it = new StoreItem();
				it.icon = good.item;
				Array.Resize(ref items, items.Length + 1);
				items[items.Length - 1] = it;
				ibrowse.count = items.Length;
			}
			it.count++;
			stats.cargoDirty = true;
			return true;
		}

		public bool unloadItem(ItemType type)
		{
			StoreItem it = find(type);
			if (it == null)
			{
				return false;
			}
			it.count--;
			if (it.dumped > 0)
			{
				it.dumped--;
			}
			compact();
			return true;
		}

		private StoreItem find(ItemType type)
		{
			foreach (StoreItem it in items)
			{
				if (it.icon.type == type)
				{
					return it;
				}
			}
			return null;
		}

		private void compact()
		{
			// keeps the entries with units aboard
			List<StoreItem> kept = new List<StoreItem>();
			foreach (StoreItem it in items)
			{
				if (it.count > 0)
				{
					kept.Add(it);
				}
			}
			items = kept.ToArray();
			ibrowse.count = items.Length;
			stats.cargoDirty = true;
		}
	}

	[Serializable]
	public class StoreItem
	{
		public ItemControl		icon;
		public int				count;				// units aboard
		public int				dumped;				// of these, marked to unload
	}

	[Serializable]
	public class StoreBrowse
	{
		public int				count;				// entries in use
	}
}
