/*
 * Keeps one row of ldp_Localizacao in memory, identified by three text columns together
 * (CodLocaliz, CodDepos and CodEstabel) with Descricao as the only data column. It writes the row
 * through DbAcesso to the database named by Banco. Failures return false and leave their messages
 * in the shared list exposed as Erro. Localizar loads the row into DsLocalizacao and the
 * properties, which Validar requires before Modificar can run. IncluiDados reads a fixed-width
 * import line and deletes, inserts or updates according to its operation flag and whether the key
 * already exists.
 */
using System;
using System.Collections;
using System.Data;
using Util;
using dba;




	namespace Tabelas		
	{
   	 public class Localizacao
	 {

	    private String Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        private DataSet DsLocalizacao = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();

        private String _CodLocaliz = "";
		private String _CodEstabel = "";
		private String _CodDepos = "";
		private String _Descricao = "";

		public bool Incluir(string Banco)
		{  
            Erros.Clear();
										
			// With "add", Validar queries all three key columns together, so only an exact match
			// of the triple counts as a duplicate.
			if (!Validar("add",Banco)) 
				return false;				
			
			Sql  = "INSERT INTO ldp_Localizacao (CodLocaliz,CodDepos,CodEstabel,Descricao) ";
			Sql += "     VALUES                 (@CodLocaliz,@CodDepos,@CodEstabel,@Descricao) ";

			dbAcess.addParam("@CodLocaliz",CodLocaliz);
			dbAcess.addParam("@CodDepos",CodDepos);
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@Descricao",Descricao);
			
			dbAcess.execQueryUpdate(Sql,Banco);
			// DbAcesso reports problems in its own list instead of throwing; the first entry is
			// copied with the method name.
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Localizacao.Incluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
		}  

		public bool Modificar(string Banco)
		{ 
            Erros.Clear();
			
			if (!Validar("mod",Banco)) 
				return false;
									
			// All three key columns appear in the WHERE, so a row that differs in any one of them
			// is left untouched; only Descricao is changed.
			Sql  = "UPDATE ldp_Localizacao SET Descricao=@Descricao ";
			Sql += " WHERE CodLocaliz=@CodLocaliz AND CodDepos=@CodDepos AND CodEstabel=@CodEstabel ";

			dbAcess.addParam("@CodLocaliz",CodLocaliz);
			dbAcess.addParam("@CodDepos",CodDepos);
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@Descricao",Descricao);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Localizacao.Modificar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

		public bool Excluir(string Banco)
		{ 
            Erros.Clear();
			
			// "del" passes Validar unchecked, so the DELETE is sent even for a key with no stored
			// row.
			if (!Validar("del",Banco)) 
				return false;
									
			Sql  = " DELETE FROM ldp_Localizacao ";
			Sql += " WHERE CodLocaliz=@CodLocaliz AND CodDepos=@CodDepos AND CodEstabel=@CodEstabel ";

			dbAcess.addParam("@CodLocaliz",CodLocaliz);
			dbAcess.addParam("@CodDepos",CodDepos);
			dbAcess.addParam("@CodEstabel",CodEstabel);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Localizacao.Excluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

        /// <summary>
        /// "mod" needs DsLocalizacao to hold a located row, "add" needs the key triple to be
        /// absent, and any other status passes. Every DbAcesso message from the duplicate check is
        /// copied.
        /// </summary>
        private bool Validar(String Status, String Banco)
		{
            
            Erros.Clear();


            DataSet dsTemp;

            if (Status == "mod")
			{ 
				if(DsLocalizacao.Tables.Count == 0) 
				{
					Erros.Add("Localizacao.Validar: O Metodo Localizar deve ser executado antes do Modificar");							
					return false;   	
		   		}

				if(DsLocalizacao.Tables[0].Rows.Count == 0) 
				{
					Erros.Add("Localizacao.Validar: Localizacao nao encontrado");
					return false;   	
		   		}	
				
			}

			if (Status == "add")
			{ 
				dsTemp = new DataSet();
				
				Sql  = "SELECT CodDepos FROM ldp_Localizacao ";
                Sql += " WHERE CodLocaliz='"+EscapaTexto(CodLocaliz)+"'";
                Sql += "    AND CodDepos='" + EscapaTexto(CodDepos) + "'";
                Sql += "    AND CodEstabel='" + EscapaTexto(CodEstabel) + "' ";

                dsTemp = dbAcess.execSql(Sql, Banco);
				if(dbAcess.Erros.Count > 0) 
				{
					Erros.AddRange(dbAcess.Erros);   	
					return false;   	
		   		}

				if(dsTemp.Tables[0].Rows.Count > 0) 
				{
					Erros.Add("Localizacao.Validar: Localizacao ja cadastrado");
					return false;   	
		   		}			
			}
			
			return true;


		}  

		public bool Localizar(string Banco)
		{
										
			// Empties the previous result before it is replaced by the query below.
			DsLocalizacao.Clear();
			Erros.Clear();
			
			Sql  = "SELECT * FROM ldp_Localizacao ";
			// EscapaTexto is applied to each part of the key separately, so a quote in any one of
			// them is doubled inside its own literal.
			Sql += " WHERE CodLocaliz='"+EscapaTexto(CodLocaliz)+"'" +
									"    AND CodDepos='"+EscapaTexto(CodDepos)+"'" +  
									"    AND CodEstabel='"+EscapaTexto(CodEstabel)+"' ";  
			
			DsLocalizacao = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Localizacao.Localizar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			// False when no row matches the triple, which IncluiDados reads as a new location to
			// insert.
			if(!CarregaAtributos())
				return false;

			return true;
		}

		public bool IncluiDados(DataRow drDados,string Banco)
		{
			bool modifica = false;


			// The key is read before the operation test because a delete needs only the key. A
			// line shorter than 16 characters is reported in Erro.
			try
			{
				// Fixed layout: characters 0 to 9 are CodLocaliz, 10 to 12 are CodDepos, and 13 to
				// 15 are CodEstabel, as the three Substring calls take them.
				this.CodLocaliz = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0, 10));
				this.CodDepos = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(10, 3));
				this.CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(13, 3));
			}
			catch (Exception e)
			{
				Erro.Clear();
				Erro.Add("Localizacao.IncluiDados: "+e.Message.ToString());
				return false;
			}
			
			// A delete uses only the three key fields, so this flag is checked before the
			// description is parsed.
			if(drDados["Operacao"].ToString() == "D")
			{
				if(!Excluir(Banco))
					return false;	
								
				return true;
			}
			
			// Localizar runs before Descricao is read because CarregaAtributos overwrites all four
			// properties with the stored values.
			if(Localizar(Banco))
				modifica = true;

			try
			{
				// Characters 16 to 45 are the description, so a 46-character line is the shortest
				// accepted. A failure here is added after any not-found message from Localizar.
				this.Descricao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(16, 30));
			} 
			catch (Exception e) 
			{
				Erro.Add("Localizacao.IncluiDados: "+e.Message.ToString());							
				return false;   
			};			


			if(!modifica)
			{
				if(!Incluir(Banco))
					return false;
			}
			else
			{
				if(!Modificar(Banco))
					return false;
			}

				return true;
		}

		
		public String CodLocaliz
		{
			get
			{ 
				 return _CodLocaliz;
			}  

			set
			{ 
				_CodLocaliz = value;
			}  
		} 

		public String CodEstabel
		{
			get
			{ 
				 return _CodEstabel;
			}  

			set
			{ 
				_CodEstabel = value;
			}  
		} 

		public String CodDepos
		{
			get
			{ 
				 return _CodDepos;
			}  

			set
			{ 
				_CodDepos = value;
			}  
		} 

		public String Descricao
		{
			get
			{ 
				 return _Descricao;
			}  

			set
			{ 
				_Descricao = value;
			}  
		} 

		public ArrayList Erro
		{
			get
			{ 
				 return Erros;
			}  

			set
			{ 
				Erros = value;
			}  
		} 


		private bool CarregaAtributos()
		{

			if(DsLocalizacao.Tables.Count == 0) 
			{
				Erros.Add("Localizacao.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}

			if(DsLocalizacao.Tables[0].Rows.Count == 0) 
			{
				Erros.Add("Localizacao.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}
			
			try 
			{

                // Reloading the key columns from the row makes the properties match the stored
                // values.
                CodLocaliz = Funcoes.getString(DsLocalizacao.Tables[0].Rows[0]["CodLocaliz"]);				
                CodDepos = Funcoes.getString(DsLocalizacao.Tables[0].Rows[0]["CodDepos"]);				
                CodEstabel = Funcoes.getString(DsLocalizacao.Tables[0].Rows[0]["CodEstabel"]);				
                Descricao = Funcoes.getString(DsLocalizacao.Tables[0].Rows[0]["Descricao"]);				

			} 
			catch (Exception e) 
			{
				Erros.Add("Localizacao.CarregaAtributos: "+e.Message);											
				return false; 
			}
				
			return true;
			
		}

		/// <summary>
		/// Doubles single quotes for a quoted SQL literal, e.g. D'1 becomes D''1; null becomes an
		/// empty string.
		/// </summary>
		private static String EscapaTexto(String valor)
		{
			if (valor == null)
				return "";

			return valor.Replace("'", "''");
		}

		}
	}
