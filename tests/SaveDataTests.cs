using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Rules of the save data, checked by calling the classes directly: the bean serializer, the
/// guarded numbers and the stored progress.
/// </summary>
public class SaveDataTests
{
	public enum Side { left, right }

	public class Item : SerializableBean
	{
		public int n;
	}

	public class Holder : SerializableBean
	{
		public Side side = Side.right;
		public int[] nums;
		public List<int> list;
		public Item item = new Item();
		public Item[] items;
		public int after;
	}

	/// <summary>Written with an item whose n is a string, which an Item cannot take.</summary>
	public class Other : SerializableBean
	{
		public OtherItem item = new OtherItem();
		public int after = 7;
	}

	public class OtherItem : SerializableBean
	{
		public string n = "x";
		public int m = 5;
	}

	public class Unwritable : SerializableBean
	{
		public List<char> chars = new List<char> { 'a' };
	}

	public class UnwritableHolder : SerializableBean
	{
		public Unwritable inner = new Unwritable();
	}

	[Fact]
	public void NullAndUntaggedFieldsKeepTheFieldsAfterThemInStep()
	{
		Holder h = new Holder { after = 7 };
		byte[] data = h.getData();
		Assert.NotNull(data);
		Holder back = new Holder();
		back.read(data);
		Assert.Equal(7, back.after);
		Assert.Empty(back.list);
	}

	[Fact]
	public void NestedBeansAndBeanArraysAreReadIntoTheirTypes()
	{
		Holder h = new Holder { after = 7, list = new List<int>(), items = new[] { new Item { n = 1 }, new Item { n = 2 } } };
		h.item.n = 3;
		byte[] data = h.getData();
		// A null array field, and one shorter than the record with an empty slot.
		foreach (Holder back in new[] { new Holder(), new Holder { items = new Item[1] } })
		{
			back.read(data);
			Assert.Equal(3, back.item.n);
			Assert.Equal(new[] { 1, 2 }, back.items.Select(i => i.n));
			Assert.Equal(7, back.after);
		}
		// A nested record that fails part way still leaves the parent on its next entry.
		Holder other = new Holder();
		other.read(new Other().getData());
		Assert.Equal(7, other.after);
	}

	[Fact]
	public void BeanThatCannotBeWrittenGivesNoBytes()
	{
		Assert.Null(new Unwritable().getData());
		Assert.Null(new UnwritableHolder().getData());
	}

	[Fact]
	public void AntiCrackNumFRecoversItsValueFromItsCopies()
	{
		AntiCrackNumF f = new AntiCrackNumF(1.5f);
		f.value = 9;
		Assert.Equal(1.5f, f.getValue());
		Assert.Equal(1500, f.value);
	}

	[Fact]
	public void ProgressKeepsTheCallersBagThroughASecondSaveAndAClear()
	{
		CellObj[][] cells = Enumerable.Range(0, 4).Select(i => Enumerable.Range(0, 4).Select(j => new CellObj()).ToArray()).ToArray();
		List<int> bag = new List<int> { 3, 1 };
		List<int> next = new List<int> { 2 };
		Progress p = new Progress();
		for (int i = 0; i < 2; i++)
		{
			p.SaveCellDatas(cells, new List<AntiCrackNum>(), bag, next, 2, new List<int[][]>(), new List<int[]>(),
				new List<int>(), new List<int>(), new List<int[][]>(), false);
		}
		Assert.Equal(new[] { 3, 1 }, p.savecells);
		Assert.Equal(new[] { 2 }, p.nextcells);
		p.ClearCellData();
		Assert.Equal(new[] { 3, 1 }, bag);
		Assert.Equal(new[] { 2 }, next);
	}
}
