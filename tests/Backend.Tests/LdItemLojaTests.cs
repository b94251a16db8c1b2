using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdItemLojaTests
  {
    // The row of this test's item in the ERP stand-in.
    static DataRowCollection Erp()
    {
      return Teste.Consulta("SELECT [Cod-Sit-Trib], [Desc-Cupom] FROM pub.[ld-item-loja] WHERE [It-Codigo]='IT5-LOJA'").Rows;
    }

    [Fact]
    public void IncluiModificaPesquisaEExcluiNosDoisBancos()
    {
      LdItemLoja Item = new LdItemLoja { ItCodigo = "IT5-LOJA", CodSitTrib = 51, DescCupom = "Cafe D'Ouro" };
      Assert.True(Item.Incluir(Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");
      Assert.Equal((51, "Cafe D'Ouro"), ((int)Erp()[0][0], (string)Erp()[0][1]));

      LdItemLoja Lido = new LdItemLoja { ItCodigo = "IT5-LOJA" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((51, "Cafe D'Ouro"), (Lido.CodSitTrib, Lido.DescCupom));

      Lido.CodSitTrib = 52;
      Lido.DescCupom = "Cafe Forte";
      Assert.True(Lido.Modificar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal((52, "Cafe Forte"), ((int)Erp()[0][0], (string)Erp()[0][1]));
      Assert.True(Item.Localizar(Teste.Banco));
      Assert.Equal((52, "Cafe Forte"), (Item.CodSitTrib, Item.DescCupom));

      // A result the caller keeps stays whole when the same object looks up again.
      DataSet Achados = Item.Pesquisa("IT5-LOJA", Teste.Banco);
      Assert.True(Item.Localizar(Teste.Banco));
      Assert.Single(Achados.Tables[0].Rows);

      // Excluir deletes from the ERP table and then from the local one.
      Assert.True(new LdItemLoja { ItCodigo = "IT5-LOJA" }.Excluir(Teste.Banco));
      Assert.Empty(Erp());
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_item_loja WHERE ItCodigo='IT5-LOJA'").Rows);
    }
  }
}
