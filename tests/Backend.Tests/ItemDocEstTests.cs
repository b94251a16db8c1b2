/*
 * Imports, changes and deletes one row of ldp_item_doc_est through ItemDocEst.IncluiDados. It also
 * checks that Modificar, on an object filled by Localizar, writes back the account it read.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ItemDocEstTests
  {
    // A line in the layout that ItemDocEst.IncluiDados reads.
    static string Linha(string Item, string Preco, string Quantidade, string Conta, string NroComp)
    {
      // The key is document 16, series 5, issuer 9 digits (41001 becomes 000041001), nature 6 and
      // sequence 5 digits. Then come item 16, price and quantity zero-filled to 13, account 17,
      // NroComp 16, SerieComp 5 and NatComp 6.
      return "DOC4001".PadRight(16) + "1".PadRight(5) + 41001.ToString("D9") + "1102".PadRight(6) + 10.ToString("D5")
        + Item.PadRight(16) + Preco.PadLeft(13, '0') + Quantidade.PadLeft(13, '0') + Conta.PadRight(17)
        + NroComp.PadRight(16) + "2".PadRight(5) + "5102".PadRight(6);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ItemDocEst Item = new ItemDocEst();
      Assert.True(Item.IncluiDados(Teste.Linha("I", Linha("IT-41", "12.5", "3", "4.1.01", "NF4101")), Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      ItemDocEst Lido = new ItemDocEst { NroDocto = "DOC4001", SerieDocto = "1", CodEmitente = 41001, NatOperacao = "1102", Sequencia = 10 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("IT-41", 12.5m, 3m, "4.1.01", "NF4101", "2", "5102"), (Lido.ItCodigo, Lido.PrecoUnit, Lido.Quantidade, Lido.ContaContabil, Lido.NroComp, Lido.SerieComp, Lido.NatComp));

      Assert.True(Item.IncluiDados(Teste.Linha("A", Linha("IT-42", "7.25", "8", "4.2.02", "NF4102")), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("IT-42", 7.25m, 8m, "4.2.02", "NF4102"), (Lido.ItCodigo, Lido.PrecoUnit, Lido.Quantidade, Lido.ContaContabil, Lido.NroComp));

      // Localizar then Modificar keeps the stored ContaContabil.
      Lido.Quantidade = 9;
      Assert.True(Lido.Modificar(Teste.Banco));
      // The account is read with plain SQL, so the check does not go through Localizar again.
      Assert.Equal("4.2.02", Teste.Consulta("SELECT ContaContabil FROM ldp_item_doc_est WHERE NroDocto='DOC4001'").Rows[0]["ContaContabil"]);

      // The delete line keeps the full layout, with a blank item and account and zero amounts; the
      // row is matched by the key fields it shares with the insert.
      Assert.True(Item.IncluiDados(Teste.Linha("D", Linha("", "0", "0", "", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_item_doc_est WHERE NroDocto='DOC4001'").Rows);
    }
  }
}
