/*
 * Drives the whole screen through Program.Handle with form strings, as a browser would post them,
 * and reads the results out of the returned HTML. The constructor seeds categories A, B and C for
 * every test. Post adds the ADMIN live block and the postback flag, while a first opening calls
 * Program.Handle without the flag. Field, Marked and ListRows pull an input value, the highlighted
 * list row and the list row count from the page.
 */
using System.Text.RegularExpressions;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	// Each screen job as the browser posts it to the start
	public class ScreenTests : Database
	{
		public ScreenTests()
		{
			Category("A", "Art");
			Category("B", "Books");
			Category("C", "Cars");
		}

		private static string Post(string cForm)
		{
			return Program.Handle("ZZLiveBlock=ADMIN&IsPostBack=YES&" + cForm);
		}

		private static string Marked(string cHtml)
		{
			// Takes the first cell text of the row carrying the ZZPointer class, which is the
			// category the list marks as current.
			return Regex.Match(cHtml, "class=\"ZZPointer\"[^>]*><td>([^<]*)").Groups[1].Value;
		}

		private static int ListRows(string cHtml)
		{
			// Each list row carries a PICKUP post, so counting that word counts the rows shown.
			return Regex.Matches(cHtml, "PICKUP").Count;
		}

		[Fact]
		public void OpeningShowsTheFirstCategoryOrTheLinkedOne()
		{
			// Opening without a postback shows A, lists all three categories and offers the NEXT
			// move.
			string cHtml = Program.Handle("ZZLiveBlock=ADMIN");
			Assert.Equal("Art", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.Contains("Category name", cHtml);
			Assert.Equal(3, ListRows(cHtml));
			Assert.Equal("A", Marked(cHtml));
			Assert.Contains("ZZPost('RETRIEVE;NEXT','VIEW','')", cHtml);
			Assert.Equal("Books", Field(Program.Handle("ZZLiveBlock=ADMIN&lnk_CATRTBM_CAT_CODE=B"), "Txt_CATRTBM_CAT_NAME01"));
		}

		[Fact]
		public void NavigationMovesAndShowsTheMessageAtTheEnd()
		{
			Assert.Equal("C", Field(Post("ZZEventArgs=RETRIEVE;LAST&ZZEventStatus=VIEW&Txt_CATRTBM_CAT_CODE=A"), "Txt_CATRTBM_CAT_CODE"));
			// Moving NEXT from the last row shows the DataEOF message and keeps the posted name.
			string cHtml = Post("ZZEventArgs=RETRIEVE;NEXT&ZZEventStatus=VIEW&Txt_CATRTBM_CAT_CODE=C&Txt_CATRTBM_CAT_NAME01=Cars");
			Assert.Contains("CAT_CODE DataEOF", cHtml);
			Assert.Equal("Cars", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
		}

		[Fact]
		public void NewThenSaveAddsTheCategoryOrKeepsTheInputWithTheMessage()
		{
			Sql("INSERT INTO ZZDEFAULT VALUES ('UID02104A', 'CAT_NAME01', 'New category')");
			// DEFAULT replaces the typed name with the stored default, keeps the code editable
			// with room for 8 characters, and offers ADDNEW as the save.
			string cHtml = Post("ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW&Txt_CATRTBM_CAT_CODE=A&Txt_CATRTBM_CAT_NAME01=Art");
			Assert.Equal("New category", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.Matches("name=\"Txt_CATRTBM_CAT_CODE\" value=\"A\" maxlength=\"8\">", cHtml);
			Assert.Contains("ZZPost('ADDNEW','VIEW','')", cHtml);

			// A missing name keeps the typed code and leaves the view status at ADDNEW, so the
			// user can correct it.
			cHtml = Post("ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_CATRTBM_CAT_CODE=D&Txt_CATRTBM_CAT_NAME01=");
			Assert.Contains("CAT_NAME01 DataMiss", cHtml);
			Assert.Equal("D", Field(cHtml, "Txt_CATRTBM_CAT_CODE"));
			Assert.Equal("ADDNEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));

			// A valid save stores the row, returns to VIEW and marks D in the list.
			cHtml = Post("ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW&Txt_CATRTBM_CAT_CODE=D&Txt_CATRTBM_CAT_NAME01=Dolls");
			Assert.Equal("Dolls", Sql("SELECT CAT_NAME01 FROM CATRTBM WHERE CAT_CODE = 'D'"));
			Assert.Equal("VIEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("D", Marked(cHtml));
		}

		[Fact]
		public void EditThenSaveChangesTheNameAndShowsTheAudit()
		{
			// Retrieving B in UPDATE status makes the name editable up to 40 characters and the
			// code read-only.
			string cHtml = Post("ZZEventArgs=RETRIEVE;&ZZEventStatus=UPDATE&Txt_CATRTBM_CAT_CODE=B");
			Assert.Matches("name=\"Txt_CATRTBM_CAT_NAME01\" value=\"Books\" maxlength=\"40\">", cHtml);
			Assert.Contains("name=\"Txt_CATRTBM_CAT_CODE\" value=\"B\" maxlength=\"8\" readonly>", cHtml);

			cHtml = Post("ZZEventArgs=UPDATE&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=UPDATE&Txt_CATRTBM_CAT_CODE=B&Txt_CATRTBM_CAT_NAME01=Comics");
			Assert.Equal("Comics", Sql("SELECT CAT_NAME01 FROM CATRTBM WHERE CAT_CODE = 'B'"));
			Assert.Contains("<span id=\"Txt_CATRTBM_UZCHG_USER\">ADMIN</span>", cHtml);
			// The change date is expected to start with a four-digit year.
			Assert.Matches("<span id=\"Txt_CATRTBM_UZCHG_DATE\">\\d{4}-", cHtml);
		}

		[Fact]
		public void DeleteShowsTheNextCategoryAndCancelTheFirst()
		{
			// After deleting A, the form moves on to B and the list drops to two rows.
			string cHtml = Post("ZZEventArgs=DELETE&ZZEventStatus=VIEW&Txt_CATRTBM_CAT_CODE=A");
			Assert.Equal(2L, Sql("SELECT COUNT(*) FROM CATRTBM"));
			Assert.Equal("B", Field(cHtml, "Txt_CATRTBM_CAT_CODE"));
			Assert.Equal(2, ListRows(cHtml));

			// CANCEL drops the typed name and the UPDATE status and shows the first remaining row,
			// which is B.
			cHtml = Post("ZZEventArgs=RETRIEVE;CANCEL&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=UPDATE&Txt_CATRTBM_CAT_CODE=C&Txt_CATRTBM_CAT_NAME01=Typed");
			Assert.Equal("Books", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.Equal("VIEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void LookupShowsTheRecordAndFiltersTheList()
		{
			// Only Books contains "oo", so the any-column lookup shows B and a one-row list.
			string cHtml = Post("ZZEventArgs=RETRIEVE;LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Value=oo");
			Assert.Equal("B", Field(cHtml, "Txt_CATRTBM_CAT_CODE"));
			Assert.Equal(1, ListRows(cHtml));

			Sql("INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', '', 'NO')");
			// A lookup on the code column selects that column in the field list, and "c" matches
			// only Cars.
			cHtml = Post("ZZEventArgs=RETRIEVE;LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Field=CATRTBM.CAT_CODE&Txt_Quick_Value=c");
			Assert.Contains("<option value=\"CATRTBM.CAT_CODE\" selected>Category code</option>", cHtml);
			Assert.Equal("Cars", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.Equal(1, ListRows(cHtml));
		}

		[Fact]
		public void PickingARowShowsItsRecordAndActivetabRestoresTheLookup()
		{
			// "a" matches Art and Cars, and the empty post that follows re-renders that list so
			// the key of row C can be read from its PICKUP call.
			Post("ZZEventArgs=RETRIEVE;LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Value=a");
			string cKey = Regex.Match(Post(""), "PICKUP','VIEW','([^']*)'\\)\"><td>C<").Groups[1].Value;

			// The key is URL-escaped so the form string carries it as a single value.
			string cHtml = Post("ZZEventArgs=RETRIEVE;PICKUP&ZZEventStatus=VIEW&ZZEventOpts=" + System.Uri.EscapeDataString(cKey));
			Assert.Equal("Cars", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.Equal("C", Marked(cHtml));

			// ACTIVETAB brings back the picked record together with the lookup text and its
			// two-row list.
			cHtml = Post("ZZEventArgs=RETRIEVE;ACTIVETAB&ZZEventStatus=VIEW");
			Assert.Equal("Cars", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.Equal("a", Field(cHtml, "Txt_Quick_Value"));
			Assert.Equal(2, ListRows(cHtml));
		}

		[Fact]
		public void AUserDefinedEventLeavesTheRecordAsItIs()
		{
			// An event the screen does not handle keeps the posted input, shows no exception and
			// leaves the table unchanged.
			string cHtml = Post("ZZEventArgs=PRINT;LABELS&ZZEventStatus=VIEW&Txt_CATRTBM_CAT_CODE=B&Txt_CATRTBM_CAT_NAME01=Typed");
			Assert.Equal("Typed", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.DoesNotContain("ZZException", cHtml);
			Assert.Equal("Books", Sql("SELECT CAT_NAME01 FROM CATRTBM WHERE CAT_CODE = 'B'"));
		}

		[Fact]
		public void ALogonWithoutTheAccessRightIsRefused()
		{
			// GUEST gets a live block but no right on UID02104A, so the page shows the refusal, an
			// empty form and no security field.
			Sql("INSERT INTO ZZLIVE VALUES ('GUEST', 'GUEST', 'EN')");
			string cHtml = Program.Handle("ZZLiveBlock=GUEST");
			Assert.Contains("UID02104A NotAccessRight", cHtml);
			Assert.Equal("", Field(cHtml, "Txt_CATRTBM_CAT_NAME01"));
			Assert.DoesNotContain("Txt_CATRTBM_USECURITY_CODE1", cHtml);
		}

		[Fact]
		public void UserDefinedFieldsShowAsTheirType()
		{
			// A user-defined field of type N is expected to render as a number input, kept with
			// its posted value, between the code and name labels.
			Sql("INSERT INTO ZZCDF VALUES ('UID02104A', 'SHELF', 'Shelf', 'N', 5, 1, 'ADDNEW', 'YES', '', 102500)");
			string cHtml = Post("ZZEventArgs=DEFAULT&ZZEventStatus=ADDNEW&Txt_CDF_SHELF=4.5");
			Assert.Matches("Category code \\*.*Shelf <input type=\"number\" name=\"Txt_CDF_SHELF\" value=\"4.5\" step=\"any\" maxlength=\"5\">.*Category name", cHtml);
		}

		[Fact]
		public void TheListShowsOnePageAtATime()
		{
			// Twenty extra rows make 23 in all, shown as 15 on the first page and 8 on the second.
			for (int i = 10; i < 30; i++) Category("X" + i, "Extra " + i);
			string cHtml = Post("");
			Assert.Equal(15, ListRows(cHtml));
			Assert.Contains("Wxf_PAGE.value=2", cHtml);
			Assert.Equal(8, ListRows(Post("Wxf_PAGE=2")));
		}
	}
}
