/*
 * Tests LdTribLoja through its direct Incluir, Localizar, Modificar, Pesquisa and Excluir methods
 * rather than a line import. After each write it checks ldp_ld_trib_loja and also the
 * pub.[ld-trib-loja] table. Each read uses a fresh instance keyed only by CodSitTrib, so results
 * come from the database and not from fields left on an object.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdTribLojaTests
  {
    /// <summary>
    /// The table's names contain hyphens, hence the brackets. This query is reused after insert,
    /// update and delete.
    /// </summary>
    const string Erp = "SELECT * FROM pub.[ld-trib-loja] WHERE [Cod-Sit-Trib]=6101";

    [Fact]
    public void IncluiAlteraPesquisaEExclui()
    {
      LdTribLoja Trib = new LdTribLoja { CodSitTrib = 6101, TipoTrib = "ICMS", DescSitTrib = "Tributado 18", PercSitTrib = 18 };
      Assert.True(Trib.Incluir(Teste.Banco), Trib.Erro.Count > 0 ? Trib.Erro[0].ToString() : "");

      LdTribLoja Lida = new LdTribLoja { CodSitTrib = 6101 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal((6101, "ICMS", "Tributado 18", 18), (Lida.CodSitTrib, Lida.TipoTrib, Lida.DescSitTrib, Lida.PercSitTrib));
      Assert.Equal("ICMS", Teste.Consulta(Erp).Rows[0]["Tipo-Trib"]);

      Lida.TipoTrib = "ST"; Lida.DescSitTrib = "Substituicao"; Lida.PercSitTrib = 12;
      Assert.True(Lida.Modificar(Teste.Banco), Lida.Erro.Count > 0 ? Lida.Erro[0].ToString() : "");
      LdTribLoja Alterada = new LdTribLoja { CodSitTrib = 6101 };
      Assert.True(Alterada.Localizar(Teste.Banco));
      Assert.Equal(("ST", "Substituicao", 12), (Alterada.TipoTrib, Alterada.DescSitTrib, Alterada.PercSitTrib));
      System.Data.DataRow NoErp = Teste.Consulta(Erp).Rows[0];
      // The casts unbox the stored values, so Perc-Sit-Trib must come back as a decimal and is
      // compared as 12m.
      Assert.Equal(("ST", "Substituicao", 12m), ((string)NoErp["Tipo-Trib"], (string)NoErp["Desc-Sit-Trib"], (decimal)NoErp["Perc-Sit-Trib"]));

      Assert.Single(new LdTribLoja().Pesquisa("6101", Teste.Banco).Tables[0].Rows);

      LdTribLoja Apagar = new LdTribLoja { CodSitTrib = 6101 };
      Assert.True(Apagar.Excluir(Teste.Banco), Apagar.Erro.Count > 0 ? Apagar.Erro[0].ToString() : "");
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_trib_loja WHERE CodSitTrib=6101").Rows);
      Assert.Empty(Teste.Consulta(Erp).Rows);
    }
  }
}
