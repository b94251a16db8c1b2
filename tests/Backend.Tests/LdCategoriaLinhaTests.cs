/*
 * Checks LdCategoriaLinha.IncluiDados on one category row keyed by CodCatLinha and CodGrLinha. It
 * covers the insert, a change of description and active flag, a search and the delete.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdCategoriaLinhaTests
  {
    // A line in the layout that LdCategoriaLinha.IncluiDados reads.
    static string Linha(int Cat, int Gr, string Descricao, string Ativo)
    {
      // Category and group come as 10 digits each and the description is padded to 60. One flag
      // character follows: S reads back as Ativo true and N as false.
      return Cat.ToString("D10") + Gr.ToString("D10") + Descricao.PadRight(60) + Ativo;
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      LdCategoriaLinha Categoria = new LdCategoriaLinha();
      Assert.True(Categoria.IncluiDados(Teste.Linha("I", Linha(510001, 510002, "Bebidas", "S")), Teste.Banco), Categoria.Erro.Count > 0 ? Categoria.Erro[0].ToString() : "");

      LdCategoriaLinha Lida = new LdCategoriaLinha { CodCatLinha = 510001, CodGrLinha = 510002 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Bebidas", true), (Lida.Descricao, Lida.Ativo));

      Assert.True(Categoria.IncluiDados(Teste.Linha("A", Linha(510001, 510002, "Sucos", "N")), Teste.Banco), Categoria.Erro.Count > 0 ? Categoria.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Sucos", false), (Lida.Descricao, Lida.Ativo));

      // Pesquisa takes the group code first and the category second, the reverse of the line
      // order.
      Assert.Single(new LdCategoriaLinha().Pesquisa("510002", "510001", Teste.Banco).Tables[0].Rows);

      Assert.True(Categoria.IncluiDados(Teste.Linha("D", Linha(510001, 510002, "", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_categoria_linha WHERE CodCatLinha=510001").Rows);
    }
  }
}
