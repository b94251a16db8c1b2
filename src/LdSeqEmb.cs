using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
    /// <summary>
    /// Maps one fixed-width freight record to ldp_ld_seq_emb. The key is made of seven columns:
    /// NrEmbarque, Sequencia, CodEstabel, Serie, NrNotaFis, NrPedCli and NomeAbrev. Only VlrFreteKG
    /// is not part of the key.
    /// </summary>
    public class LdSeqEmb
    {
        /// <summary>
        /// Metodo que Incluir tabela ldp_ld_seq_emb
        /// </summary>
        /// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
        /// 		 retorna false caso de erros</returns>
        public bool Incluir(String Banco)
        {
            Erros.Clear();
            if (!Validar("add", Banco))
            {
                return false;
            }
            Sql = "INSERT INTO ldp_ld_seq_emb (NrEmbarque,Sequencia,CodEstabel,Serie,NrNotaFis, "
                + "                            NrPedCli,NomeAbrev,VlrFreteKG) "
                + "     VALUES                (@NrEmbarque,@Sequencia,@CodEstabel,@Serie,@NrNotaFis, "
                + "                            @NrPedCli,@NomeAbrev,@VlrFreteKG) ";

            dbAcess.addParam("@NrEmbarque", NrEmbarque);
            dbAcess.addParam("@Sequencia", Sequencia);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@Serie", Serie);
            dbAcess.addParam("@NrNotaFis", NrNotaFis);
            dbAcess.addParam("@NrPedCli", NrPedCli);
            dbAcess.addParam("@NomeAbrev", NomeAbrev);
            dbAcess.addParam("@VlrFreteKG", VlrFreteKG);

            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSeqEmb.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metodo que Modificar a tabela ldp_ld_seq_emb
        /// </summary>
        /// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
        /// 		 retorna false caso de erros</returns>
        public bool Modificar(String Banco)
        {
            Erros.Clear();
            if (!Validar("mod", Banco))
            {
                return false;
            }
            // Only VlrFreteKG is updated. Every other column is part of the WHERE clause, so
            // changing any of them needs a delete followed by an insert.
            Sql = "UPDATE ldp_ld_seq_emb SET VlrFreteKG=@VlrFreteKG "
                + " WHERE NrEmbarque=@NrEmbarque AND Sequencia=@Sequencia "
                + "   AND CodEstabel=@CodEstabel AND Serie=@Serie "
                + "   AND NrNotaFis=@NrNotaFis AND NrPedCli=@NrPedCli "
                + "   AND NomeAbrev=@NomeAbrev ";

            dbAcess.addParam("@NrEmbarque", NrEmbarque);
            dbAcess.addParam("@Sequencia", Sequencia);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@Serie", Serie);
            dbAcess.addParam("@NrNotaFis", NrNotaFis);
            dbAcess.addParam("@NrPedCli", NrPedCli);
            dbAcess.addParam("@NomeAbrev", NomeAbrev);
            // The key parameters are bound before @VlrFreteKG. This order does not matter to the
            // SQL, which refers to each parameter by name.
            dbAcess.addParam("@VlrFreteKG", VlrFreteKG);

            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSeqEmb.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metodo Excluir ldp_ld_seq_emb
        /// </summary>
        /// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
        /// 		 retorna false caso de erros</returns>
        public bool Excluir(String Banco)
        {
            Erros.Clear();
            // "del" is not validated. A delete that matches no row still returns true.
            if (!Validar("del", Banco))
            {
                return false;
            }
            Sql = " DELETE FROM ldp_ld_seq_emb "
                + " WHERE NrEmbarque=@NrEmbarque AND Sequencia=@Sequencia "
                + "   AND CodEstabel=@CodEstabel AND Serie=@Serie "
                + "   AND NrNotaFis=@NrNotaFis AND NrPedCli=@NrPedCli "
                + "   AND NomeAbrev=@NomeAbrev ";

            dbAcess.addParam("@NrEmbarque", NrEmbarque);
            dbAcess.addParam("@Sequencia", Sequencia);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@Serie", Serie);
            dbAcess.addParam("@NrNotaFis", NrNotaFis);
            dbAcess.addParam("@NrPedCli", NrPedCli);
            dbAcess.addParam("@NomeAbrev", NomeAbrev);

            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSeqEmb.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Metodo que Valida as Procedures de ldp_ld_seq_emb
        /// </summary>
		/// <param name="String">Banco
		/// <param name="String">Status, (add,mod,del)</param>
        /// <returns>Retorna true caso sem erros
        /// 		 retorna false caso de erros</returns>
        private Boolean Validar(String Status, String Banco)
        {
            Erros.Clear();
            DataSet DataSetLocal = new DataSet();
            if (Status == "mod")
            {
                if (DsLdSeqEmb.Tables.Count == 0)
                {
                    Erros.Add("LdSeqEmb.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsLdSeqEmb.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdSeqEmb.Validar: LdSeqEmb nao encontrado");
                    return false;
                }
            }

            if (Status == "add")
            {
                DataSetLocal = new DataSet();
                // The integer keys are concatenated without quotes and the string keys are quoted
                // through Aspas. This predicate must stay in step with the one in Localizar and
                // with the parameterized WHERE clauses in Modificar and Excluir.
                Sql = "SELECT NrEmbarque FROM ldp_ld_seq_emb "
                    + " WHERE NrEmbarque=" + NrEmbarque + " "
                    + "   AND Sequencia=" + Sequencia + " "
                    + "   AND CodEstabel='" + Aspas(CodEstabel) + "' "
                    + "   AND Serie='" + Aspas(Serie) + "' "
                    + "   AND NrNotaFis='" + Aspas(NrNotaFis) + "' "
                    + "   AND NrPedCli='" + Aspas(NrPedCli) + "' "
                    + "   AND NomeAbrev='" + Aspas(NomeAbrev) + "' ";
                DataSetLocal = dbAcess.execSql(Sql, Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Any row matching all seven keys rejects the insert as already registered.
                if (DataSetLocal.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("LdSeqEmb.Validar: LdSeqEmb ja cadastrado");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Metodo Localizar ldp_ld_seq_emb
        /// </summary>
        /// <param name="String">Banco
		/// <returns>Retorna true caso sem erros
        /// 		 retorna false caso de erros</returns>
        public bool Localizar(String Banco)
        {
            // The cache is cleared so that a failed query cannot leave an earlier match for
            // Validar("mod") to find.
            DsLdSeqEmb.Clear();
            Erros.Clear();
            Sql = "SELECT * FROM ldp_ld_seq_emb "
                + " WHERE NrEmbarque=" + NrEmbarque + " "
                + "   AND Sequencia=" + Sequencia + " "
                + "   AND CodEstabel='" + Aspas(CodEstabel) + "' "
                + "   AND Serie='" + Aspas(Serie) + "' "
                + "   AND NrNotaFis='" + Aspas(NrNotaFis) + "' "
                + "   AND NrPedCli='" + Aspas(NrPedCli) + "' "
                + "   AND NomeAbrev='" + Aspas(NomeAbrev) + "' ";
            DsLdSeqEmb = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSeqEmb.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            if (!CarregaAtributos())
            {
                return false;
            }

            return true;
        }

        /// <summary>
		/// Metodo para gravar os dados recebidos do arquivo para a tabela.
		/// </summary>
		/// <param name="String">Dados recebidos do arquivo a ser importado.
		/// <param name="String">Banco de dados a ser inserido
        /// <returns>Retorna true caso sem erros
        /// 				 retorna false caso de erros</returns>
        public bool IncluiDados(DataRow drDados, String Banco)
        {
            bool Registro = false;

            try
            {
                //NrEmbarque
                NrEmbarque = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 9));
                //CodEstabel
                CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(9, 3));
                //Serie
                Serie = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(12, 5));
                //NrNotaFis
                NrNotaFis = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(17, 16));
                //Sequencia
                Sequencia = Funcoes.getInt(drDados["Dados"].ToString().Substring(33, 5));
                //NrPedCli
                NrPedCli = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(38, 10));
                //NomeAbrev
                NomeAbrev = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(48, 12));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("LdSeqEmb.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Only "D" deletes. All other codes go to insert or update.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                {
                    return false;
                }
                return true;
            }
            //inicio => Somente se não for Delete
            if (Localizar(Banco))
            {
                Registro = true;
            }

            // The lookup has already overwritten the properties with the stored row. The freight
            // value is read after it so that the file's value is the one written.
            try
            {
                //VlrFreteKG
                VlrFreteKG = Funcoes.getDec(drDados["Dados"].ToString().Substring(60, 12));
            }
            catch (Exception e)
            {
                Erro.Add("LdSeqEmb.IncluiDados: " + e.Message.ToString());
                return false;
            }

            if (!Registro)
            {
                if (!Incluir(Banco))
                {
                    return false;
                }
            }
            else
            {
                if (!Modificar(Banco))
                {
                    return false;
                }
            }
            //fim => Somente se não for Delete

            return true;
        }

        /// <summary>
        /// Propriedade do Campo NrEmbarque
        /// </summary>
        public int NrEmbarque
        {
            get{return _NrEmbarque;}
            set{_NrEmbarque = value;}
        }
        /// <summary>
        /// Propriedade do Campo Sequencia
        /// </summary>
        public int Sequencia
        {
            get{return _Sequencia;}
            set{_Sequencia = value;}
        }
        /// <summary>
        /// Propriedade do Campo CodEstabel
        /// </summary>
        public String CodEstabel
        {
            get{return _CodEstabel;}
            set{_CodEstabel = value;}
        }
        /// <summary>
        /// Propriedade do Campo Serie
        /// </summary>
        public String Serie
        {
            get{return _Serie;}
            set{_Serie = value;}
        }
        /// <summary>
        /// Propriedade do Campo NrNotaFis
        /// </summary>
        public String NrNotaFis
        {
            get{return _NrNotaFis;}
            set{_NrNotaFis = value;}
        }
        /// <summary>
        /// Propriedade do Campo NrPedCli
        /// </summary>
        public String NrPedCli
        {
            get{return _NrPedCli;}
            set{_NrPedCli = value;}
        }
        /// <summary>
        /// Propriedade do Campo NomeAbrev
        /// </summary>
        public String NomeAbrev
        {
            get{return _NomeAbrev;}
            set{_NomeAbrev = value;}
        }
        /// <summary>
        /// Propriedade do Campo VlrFreteKG
        /// </summary>
        public decimal VlrFreteKG
        {
            get{return _VlrFreteKG;}
            set{_VlrFreteKG = value;}
        }


        /// <summary>
        /// Campo que armazena as Erros do sistema
		/// </summary>
        public ArrayList Erro
        {
            // The setter replaces the whole list. Later calls clear and append to whatever list
            // was assigned.
            get { return Erros; }
            set { Erros = value; }
        }
        /// <summary>
        /// Funcao que Carrega Atributos.
        /// </summary>
		/// <returns>Retorna true caso sem erros
		/// 				 retorna false caso de erros</returns>
        private bool CarregaAtributos()
        {
            // A missing or empty result is returned as false so that IncluiDados treats the record
            // as new.
            if (DsLdSeqEmb.Tables.Count == 0)
            {
                Erros.Add("LdSeqEmb.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsLdSeqEmb.Tables[0].Rows.Count == 0)
            {
                Erros.Add("LdSeqEmb.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                NrEmbarque = Funcoes.getInt(DsLdSeqEmb.Tables[0].Rows[0]["NrEmbarque"]);
                Sequencia = Funcoes.getInt(DsLdSeqEmb.Tables[0].Rows[0]["Sequencia"]);
                CodEstabel = Funcoes.getString(DsLdSeqEmb.Tables[0].Rows[0]["CodEstabel"]);
                Serie = Funcoes.getString(DsLdSeqEmb.Tables[0].Rows[0]["Serie"]);
                NrNotaFis = Funcoes.getString(DsLdSeqEmb.Tables[0].Rows[0]["NrNotaFis"]);
                NrPedCli = Funcoes.getString(DsLdSeqEmb.Tables[0].Rows[0]["NrPedCli"]);
                NomeAbrev = Funcoes.getString(DsLdSeqEmb.Tables[0].Rows[0]["NomeAbrev"]);
                // This overwrites any freight value set earlier. That is why IncluiDados assigns
                // VlrFreteKG only after Localizar.
                VlrFreteKG = Funcoes.getDec(DsLdSeqEmb.Tables[0].Rows[0]["VlrFreteKG"]);
            }
            catch (Exception e)
            {
                Erros.Add("LdSeqEmb.CarregaAtributos: " + e.Message);
                return false;
            }
            return true;
        }
		/// <summary>
		/// Duplica as aspas simples de um valor usado em comandos Sql
		/// </summary>
		private static String Aspas(String Valor)
		{
			// Null is passed through unchanged. Every other value has each single quote doubled
			// for use inside a SQL string literal.
			if (Valor == null)
			{
				return null;
			}
			return Valor.Replace("'", "''");
		}
		///<summary>
		///Declaracao de objeto para usar comandos Sql
		///</summary>
		String Sql ="";
		/// <summary>
		/// Declaracao de objeto para acesso ao banco de dados
		/// </summary>
		DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Declaracao de objeto para usar DataSet na tabela ldp_ld_seq_emb
		/// </summary>
		DataSet DsLdSeqEmb = new DataSet();
		/// <summary>
		/// Declaracao de objeto para armazenar Erros de tratamento
		/// </summary>
		ArrayList Erros = new ArrayList();
		/// <summary>
		/// Control
		/// </summary>
		Funcoes Funcoes = new Funcoes();

		/// <summary>
		/// Atributo do Campo NrEmbarque
		/// </summary>
		private int _NrEmbarque = 0;
		/// <summary>
		/// Atributo do Campo Sequencia
		/// </summary>
		private int _Sequencia = 0;
		/// <summary>
		/// Atributo do Campo CodEstabel
		/// </summary>
		private String _CodEstabel = "";
		/// <summary>
		/// Atributo do Campo Serie
		/// </summary>
		private String _Serie = "";
		/// <summary>
		/// Atributo do Campo NrNotaFis
		/// </summary>
		private String _NrNotaFis = "";
		/// <summary>
		/// Atributo do Campo NrPedCli
		/// </summary>
		private String _NrPedCli = "";
		/// <summary>
		/// Atributo do Campo NomeAbrev
		/// </summary>
		private String _NomeAbrev = "";
		/// <summary>
		/// Atributo do Campo VlrFreteKG
		/// </summary>
		private decimal _VlrFreteKG = 0.00M;
	}
}
